using System;

namespace DE.Velmerix.Library.MeasureDataProvider;

/// <summary>
/// The result of every provider and core call; OK is success, every other value an error.
/// </summary>
public enum Result
{
    OK = 0,
    NotEnoughMemory = 1,
    NotImplementedYet = 2,
    InvalidParameter = 3,
    MissingMeasurementConfiguration = 10,
    MissingDataSourceConfiguration = 11,
    MissingDeviceConfiguration = 12,
    MissingChannelConfiguration = 13,
    MissingDAQConfiguration = 14,
    MissingEventConfiguration = 15,
    DataSourceNotSupported = 16,
    TooManyDataSourcesDefined = 17,
    TooManyDevicesDefined = 18,
    TooManyChannelsDefined = 19,
    ChannelIdentifierNotUnique = 20,
    MeasurementNotRegisteredYet = 30,
    MeasurementAlreadyRegistered = 31,
    UnknownChannelIdentifier = 32,
    DataSourceNotRecorded = 33,
    ConsumerAlreadyRegistered = 34,
    UnknownConsumer = 35,
    DataDeliveryAlreadyStarted = 36,
    DataDeliveryNotStarted = 37
}

/// <summary>
/// Thrown by the provider with the failing <see cref="Result"/>.
/// </summary>
public class MeasureDataProviderErrorException : Exception
{
    private readonly Result result;

    public MeasureDataProviderErrorException(Result result)
        : base("Measure data provider error: " + result)
    {
        this.result = result;
    }

    public Result Error()
    {
        return this.result;
    }
}

/// <summary>
/// The numbers of data sources, devices, channels, DAQ lists and events that validation counts and
/// conversion uses as indices.
/// </summary>
public class MeasurementSystemParameterCounter
{
    public uint DataSourceCount { get; set; }

    public uint DeviceCount { get; set; }

    public uint ChannelCount { get; set; }

    public uint DefinedDaqCount { get; set; }

    public uint DefinedEventCount { get; set; }
}
