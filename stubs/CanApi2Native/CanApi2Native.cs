// Stand-in for the CANAPI2 CAN driver library (it cannot be had here), compiled into CANAPI2CLI.
// It keeps the registered driver implementations (files), one channel per implementation (handle =
// its number, from 1), each channel's bus configuration and state, and the last error, and answers
// with CANAPI2 status codes. No bus traffic is simulated.
using System;
using System.Collections.Generic;
using System.IO;

internal static unsafe partial class Module1
{
    private sealed class Channel
    {
        internal bool Closed;
        internal bool Configured;
        internal bool OnBus;
        internal uint Bitrate;
        internal ushort SamplePoint;
        internal ushort JumpWidth;
    }

    private static readonly object driverLock = new object();
    private static readonly List<string> implementations = new List<string>();
    private static readonly List<Channel> channels = new List<Channel>();
    private static readonly HashSet<ulong> layers = new HashSet<ulong>();
    private static ulong nextLayer = 1;
    private static _CA2_STATUS lastError = _CA2_STATUS.CA2_STATUS_SUCCESS;

    private static _CA2_STATUS Fail(_CA2_STATUS status)
    {
        lastError = status;
        return status;
    }

    internal static _CA2_STATUS ca2Initialize(ulong* layerHandle)
    {
        lock (driverLock)
        {
            *layerHandle = nextLayer++;
            layers.Add(*layerHandle);
            return _CA2_STATUS.CA2_STATUS_SUCCESS;
        }
    }

    internal static _CA2_STATUS ca2Finalize(ulong layerHandle)
    {
        lock (driverLock)
        {
            return layers.Remove(layerHandle) ? _CA2_STATUS.CA2_STATUS_SUCCESS : Fail(_CA2_STATUS.CA2_STATUS_HANDLE_NOT_VALID);
        }
    }

    internal static _CA2_STATUS ca2GetLastError()
    {
        return lastError;
    }

    internal static _CA2_STATUS ca2SetLastError(_CA2_STATUS status)
    {
        if (!Enum.IsDefined(typeof(CANAPI2CLI.Enumerations.CanApi2Status), (int)status))
        {
            return _CA2_STATUS.CA2_STATUS_INVALID_PARAMETER;
        }
        lastError = status;
        return _CA2_STATUS.CA2_STATUS_SUCCESS;
    }

    /// <summary>
    /// Registers the driver files; the result is the number registered, a failure sets the last error.
    /// </summary>
    private static int Register(IEnumerable<string> files)
    {
        int registered = 0;
        lock (driverLock)
        {
            foreach (string file in files)
            {
                string path = Path.GetFullPath(file);
                if (!File.Exists(path))
                {
                    Fail(_CA2_STATUS.CA2_STATUS_LIBRARY_NOT_FOUND);
                }
                else if (implementations.Contains(path))
                {
                    Fail(_CA2_STATUS.CA2_STATUS_LIBRARY_ALREADY_REGISTERED);
                }
                else
                {
                    implementations.Add(path);
                    channels.Add(new Channel());
                    registered++;
                }
            }
        }
        return registered;
    }

    internal static int ca2RegisterImplementation(char* dllFile)
    {
        return Register(new[] { new string(dllFile) });
    }

    internal static int ca2RegisterAllImplementations(char* directoryName, char* fileNamePattern)
    {
        string directory = new string(directoryName);
        if (!Directory.Exists(directory))
        {
            Fail(_CA2_STATUS.CA2_STATUS_LIBRARY_NOT_FOUND);
            return 0;
        }
        string[] files = Directory.GetFiles(directory, new string(fileNamePattern));
        Array.Sort(files, StringComparer.Ordinal);
        return Register(files);
    }

    /// <summary>
    /// The list file names one driver file a line, relative to the list file's folder.
    /// </summary>
    internal static int ca2RegisterListedImplementations(char* listFile)
    {
        string list = new string(listFile);
        if (!File.Exists(list))
        {
            Fail(_CA2_STATUS.CA2_STATUS_LIBRARY_NOT_FOUND);
            return 0;
        }
        List<string> files = new List<string>();
        foreach (string line in File.ReadAllLines(list))
        {
            if (line.Trim().Length > 0)
            {
                files.Add(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(list)), line.Trim()));
            }
        }
        return Register(files);
    }

    internal static _CA2_STATUS ca2CleanupImplementations()
    {
        lock (driverLock)
        {
            implementations.Clear();
            channels.Clear();
            return _CA2_STATUS.CA2_STATUS_SUCCESS;
        }
    }

    /// <summary>
    /// The open channel of a handle, or the failing status.
    /// </summary>
    private static _CA2_STATUS Find(ulong handle, out Channel channel)
    {
        channel = handle >= 1 && handle <= (ulong)channels.Count ? channels[(int)handle - 1] : null;
        if (channel == null)
        {
            return Fail(_CA2_STATUS.CA2_STATUS_CHANNEL_NOT_FOUND);
        }
        return channel.Closed ? Fail(_CA2_STATUS.CA2_STATUS_HANDLE_NOT_VALID) : _CA2_STATUS.CA2_STATUS_SUCCESS;
    }

    internal static _CA2_STATUS ca2ConfigureBus(ulong handle, uint bitrate, ushort samplePoint, ushort jumpWidth)
    {
        lock (driverLock)
        {
            _CA2_STATUS status = Find(handle, out Channel channel);
            if (status != _CA2_STATUS.CA2_STATUS_SUCCESS)
            {
                return status;
            }
            if (channel.OnBus)
            {
                return Fail(_CA2_STATUS.CA2_STATUS_CHANNEL_ALREADY_ON_BUS);
            }
            // Classic CAN: up to 1 Mbit/s, a sample point in percent of the bit, a jump width of 1 to 4 quanta.
            if (bitrate == 0 || bitrate > 1000000 || samplePoint == 0 || samplePoint >= 100 || jumpWidth == 0 || jumpWidth > 4)
            {
                return Fail(_CA2_STATUS.CA2_STATUS_INVALID_PARAMETER);
            }
            channel.Bitrate = bitrate;
            channel.SamplePoint = samplePoint;
            channel.JumpWidth = jumpWidth;
            channel.Configured = true;
            return _CA2_STATUS.CA2_STATUS_SUCCESS;
        }
    }

    internal static _CA2_STATUS ca2GoOnBus(ulong handle)
    {
        lock (driverLock)
        {
            _CA2_STATUS status = Find(handle, out Channel channel);
            if (status != _CA2_STATUS.CA2_STATUS_SUCCESS)
            {
                return status;
            }
            if (!channel.Configured)
            {
                return Fail(_CA2_STATUS.CA2_STATUS_CAN_BUS_NOT_CONFIGURED);
            }
            if (channel.OnBus)
            {
                return Fail(_CA2_STATUS.CA2_STATUS_CHANNEL_ALREADY_ON_BUS);
            }
            channel.OnBus = true;
            return _CA2_STATUS.CA2_STATUS_SUCCESS;
        }
    }

    internal static _CA2_STATUS ca2GoOffBus(ulong handle)
    {
        lock (driverLock)
        {
            _CA2_STATUS status = Find(handle, out Channel channel);
            if (status != _CA2_STATUS.CA2_STATUS_SUCCESS)
            {
                return status;
            }
            if (!channel.OnBus)
            {
                return Fail(_CA2_STATUS.CA2_STATUS_CHANNEL_NOT_ON_BUS);
            }
            channel.OnBus = false;
            return _CA2_STATUS.CA2_STATUS_SUCCESS;
        }
    }

    internal static _CA2_STATUS ca2FlushMessageBuffer(ulong handle, _CA2_BUFFER_TYPE bufferType)
    {
        lock (driverLock)
        {
            _CA2_STATUS status = Find(handle, out Channel channel);
            if (status == _CA2_STATUS.CA2_STATUS_SUCCESS && !Enum.IsDefined(typeof(_CA2_BUFFER_TYPE), bufferType))
            {
                return Fail(_CA2_STATUS.CA2_STATUS_INVALID_PARAMETER);
            }
            return status;
        }
    }

    /// <summary>
    /// Removes the receive callback of a message id (11 or 29 bit) from an open channel.
    /// </summary>
    internal static _CA2_STATUS ca2UnregisterMessageID(ulong handle, uint messageId, int reserved)
    {
        lock (driverLock)
        {
            _CA2_STATUS status = Find(handle, out Channel channel);
            if (status == _CA2_STATUS.CA2_STATUS_SUCCESS && messageId > 0x1FFFFFFF)
            {
                return Fail(_CA2_STATUS.CA2_STATUS_INVALID_PARAMETER);
            }
            return status;
        }
    }

    internal static _CA2_STATUS ca2CloseChannel(ulong handle)
    {
        lock (driverLock)
        {
            _CA2_STATUS status = Find(handle, out Channel channel);
            if (status == _CA2_STATUS.CA2_STATUS_SUCCESS)
            {
                channel.OnBus = false;
                channel.Closed = true;
            }
            return status;
        }
    }
}
