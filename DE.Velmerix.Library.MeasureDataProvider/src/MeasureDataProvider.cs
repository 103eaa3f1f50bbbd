/*
 * Exposes the measure data provider interface over a native measurement library. To the channel
 * bookkeeping inherited from MdplMarshal it adds a native measurement handle and GC handles for
 * data consumers. StopDataDelivery and UnregisterMeasurementSystem act on that handle, while
 * loading, importing, saving and exporting throw NotImplementedYet. Disposal releases the handle
 * and the library resources on both paths, but frees consumer handles and channel mappings only
 * when disposing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using DE.Velmerix.Interfaces.MeasureDataProvider.DataTypes;
using DE.Velmerix.Interfaces.MeasureDataProvider.Interfaces;

namespace DE.Velmerix.Library.MeasureDataProvider;

public partial class MeasureDataProvider : MdplMarshal, IMeasureDataProvider
{
    [return: MarshalAs(UnmanagedType.U1)]
    private unsafe delegate bool DataDeliveryDelegate(void* context, tagMeasureValue* values, uint count);

    private DataDeliveryDelegate dataDeliveryDelegate;

    private unsafe void* hMeasurement;

    /// <summary>
    /// Each entry owns one GCHandle, which FreeDataConsumers frees once before clearing the map, so
    /// a second call finds nothing left to free.
    /// </summary>
    private readonly IDictionary<uint, GCHandle> dataConsumersMap;

    public unsafe MeasureDataProvider()
    {
        this.dataConsumersMap = new Dictionary<uint, GCHandle>();
        // If anything in the try throws, the finally runs the base cleanup before the exception
        // leaves the constructor.
        bool constructed = false;
        try
        {
            this.dataDeliveryDelegate = null;
            this.hMeasurement = null;
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                base.Dispose(true);
            }
        }
    }

    private void ReleaseManagedResources()
    {
        ReleaseNativeResources();
        FreeDataConsumers();
    }

    /// <summary>
    /// Frees the consumers' handles once the core no longer delivers to them.
    /// </summary>
    private void FreeDataConsumers()
    {
        foreach (GCHandle handle in this.dataConsumersMap.Values)
        {
            handle.Free();
        }
        this.dataConsumersMap.Clear();
    }

    /// <summary>
    /// Unregisters only a live handle and nulls it so a later call skips it, but releases the
    /// library resources on every call, registered or not.
    /// </summary>
    private unsafe void ReleaseNativeResources()
    {
        if (this.hMeasurement != null)
        {
            Module1.UnregisterMeasurementSystem(this.hMeasurement);
            this.hMeasurement = null;
        }
        Module1.ReleaseLibraryResources();
        GC.KeepAlive(this);
    }

    public virtual ICollection<DataFormatDescription> GetAvailableExportFormats()
    {
        Result result;
        ICollection<DataFormatDescription> val;
        // Any nonzero Result from GetAvailableDataFormats becomes an exception; this passes 1, and
        // GetAvailableImportFormats passes 0.
        return (result = GetAvailableDataFormats(1, out val)) != 0 ? throw new MeasureDataProviderErrorException(result) : val;
    }

    public virtual ICollection<DataFormatDescription> GetAvailableImportFormats()
    {
        Result result;
        ICollection<DataFormatDescription> val;
        return (result = GetAvailableDataFormats(0, out val)) != 0 ? throw new MeasureDataProviderErrorException(result) : val;
    }

    public virtual MeasurementLoadData LoadMeasurement(string sourceFile)
    {
        throw new MeasureDataProviderErrorException(Result.NotImplementedYet);
    }

    public virtual MeasurementImportData ImportMeasurement(string sourceFile, DataFormatType dataFormatType)
    {
        throw new MeasureDataProviderErrorException(Result.NotImplementedYet);
    }

    public virtual unsafe void StopDataDelivery()
    {
        Result result;
        // Without a registered handle this throws before calling into the library.
        if (this.hMeasurement == null)
        {
            throw new MeasureDataProviderErrorException(Result.MeasurementNotRegisteredYet);
        }
        if ((result = (Result)Module1.StopDataDelivery(this.hMeasurement)) != 0)
        {
            throw new MeasureDataProviderErrorException(result);
        }
        GC.KeepAlive(this);
    }

    public virtual void SaveMeasurement(string destinationFile, MeasurementSaveData measurementSaveData)
    {
        throw new MeasureDataProviderErrorException(Result.NotImplementedYet);
    }

    public virtual void ExportMeasurement(string exportFile, MeasurementExportData measurementExportData)
    {
        throw new MeasureDataProviderErrorException(Result.NotImplementedYet);
    }

    public virtual unsafe void UnregisterMeasurementSystem()
    {
        // Local state is reset before the result is checked, so even a failed unregister leaves no
        // handle, no channel mappings and no consumer handles; the error is thrown afterwards.
        Result result = (Result)Module1.UnregisterMeasurementSystem(this.hMeasurement);
        this.hMeasurement = null;
        ClearChannelHashMappings();
        FreeDataConsumers();
        if (result != 0)
        {
            throw new MeasureDataProviderErrorException(result);
        }
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose(bool disposing)
    {
        // Only the disposing branch frees consumer GCHandles and lets the base class clear its
        // channel map; the other branch releases native resources only.
        if (disposing)
        {
            try
            {
                // The finally still runs the base cleanup when releasing the handle, the library
                // or the consumers throws.
                this.ReleaseManagedResources();
            }
            finally
            {
                base.Dispose(true);
            }
        }
        else
        {
            try
            {
                this.ReleaseNativeResources();
            }
            finally
            {
                base.Dispose(false);
            }
        }
    }
}
