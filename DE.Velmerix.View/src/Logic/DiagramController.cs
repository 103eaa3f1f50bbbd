/*
 * Connects chart diagrams to a measurement data provider. Callers register the measurement system,
 * then physical channels via RegisterDataRecordings, then diagram consumers via RegisterConsumers;
 * each consumer gets its own queue that the provider fills. Start begins data delivery and a
 * timer; every tick the controller collects each diagram's queued values and pushes them to the
 * diagram with UpdateDiagram. Several dictionaries keyed by diagram id, consumer id, parameter
 * object and data source id describe the same registrations and are kept in step by the register
 * and unregister methods. UnregisterMeasurementSystem clears them all.
 */
namespace DE.Velmerix.View.Logic
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using DE.Velmerix.Interfaces.MeasureDataProvider;
    using DE.Velmerix.Interfaces.MeasureDataProvider.DataTypes;
    using DE.Velmerix.Interfaces.MeasureDataProvider.Interfaces;
    using DE.Velmerix.Library.MeasureDataProvider;
    using DE.Velmerix.View.Common;
    using DE.Velmerix.View.GUI.Controls;
    using DE.Velmerix.View.Interfaces;
    using DE.Velmerix.View.Main;

    public sealed class DiagramController : Singleton<DiagramController>
    {
        /// <summary>
        /// Created in the constructor; every registration, delivery start and stop call goes
        /// through this one instance.
        /// </summary>
        private readonly MeasureDataProvider measureDataProvider = null;
        /// <summary>
        /// Consumer id to the queue the provider fills for that consumer.
        /// </summary>
        private readonly IDictionary<int, IMeasureDataConsumer> consumerDataQueues = null;
        /// <summary>
        /// Diagram id to the consumer ids whose data that diagram shows; Timer_Tick walks these
        /// lists.
        /// </summary>
        private readonly IDictionary<int, List<int>> diagramChannels = null;
        /// <summary>
        /// Diagram id to the diagram that receives data on each tick.
        /// </summary>
        private readonly IDictionary<int, IDiagramDataUpdatable> registeredDiagrams = null;
        /// <summary>
        /// Consumer id to its current delivery parameter; UpdateDataDeliveryProperties replaces
        /// entries, and ChangeDataDeliveryRates reads them.
        /// </summary>
        private readonly IDictionary<int, DataDeliveryParameter> dataDeliveryParameters = null;
        /// <summary>
        /// Keyed by the parameter object itself and pointing at the same queue objects as
        /// consumerDataQueues, so its key must be swapped whenever a consumer's parameter is
        /// replaced.
        /// </summary>
        private readonly IDictionary<DataDeliveryParameter, IMeasureDataConsumer> registeredDataConsumers = null;
        /// <summary>
        /// Rebuilt for every diagram on every tick and handed to that diagram's UpdateDiagram.
        /// </summary>
        private IDictionary<int, IList<IEnumerable<MeasurementValue>>> channelMeasuredValues = null;
        /// <summary>
        /// Data source id to the consumer ids reading from it. Entries are created only by
        /// RegisterDataRecordings, so a data source must be registered there before any consumer
        /// uses it.
        /// </summary>
        private readonly IDictionary<string, IList<int>> physicalChannelDataConsumers = null;
        private bool isDiagramControllerStarted = false;
        private DateTime measurementStart;
        /// <summary>
        /// Value returned by StartDataDelivery, passed on to every diagram together with
        /// measurementStart.
        /// </summary>
        private uint measurementStartOffset;
        /// <summary>
        /// Windows Forms timer, so Tick runs through the message loop of the thread that created
        /// the controller.
        /// </summary>
        private readonly Timer timer = null;

        /// <summary>
        /// Milliseconds between ticks, about 50 diagram updates per second.
        /// </summary>
        public const int UpdateInterval = 20;
        private delegate void UpdateDiagramDataDelegate(IDictionary<int, IList<IEnumerable<MeasurementValue>>> diagramData);

        /// <summary>
        /// Logger named after the declaring type.
        /// </summary>
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Gets measure data provider instance.
        /// </summary>
        public IMeasureDataProvider MeasureDataProvider
        {
            get
            {
                return this.measureDataProvider;
            }
        }
        
        /// <summary>
        /// Determines the diagram controller is started or NOT.
        /// </summary>
        public bool IsDiagramControllerStarted
        {
            get
            {
                return this.isDiagramControllerStarted;
            }
        }

        /// <summary>
        /// Gets or sets the measurement start
        /// </summary>
        public DateTime MeasurementStart
        {
            get
            {
                return measurementStart;
            }
            set
            {
                measurementStart = value;
            }
        }

        /// <summary>
        /// DiagramController constructor.
        /// </summary>
        private DiagramController()
        {
            this.measureDataProvider = new MeasureDataProvider();
            this.isDiagramControllerStarted = false;
            this.consumerDataQueues = new Dictionary<int, IMeasureDataConsumer>();
            this.registeredDiagrams = new Dictionary<int, IDiagramDataUpdatable>();
            this.diagramChannels = new Dictionary<int, List<int>>();
            this.dataDeliveryParameters = new Dictionary<int, DataDeliveryParameter>();
            this.registeredDataConsumers = new Dictionary<DataDeliveryParameter, IMeasureDataConsumer>();
            this.physicalChannelDataConsumers = new Dictionary<string, IList<int>>();

            this.timer = new Timer
                          {
                              Interval = UpdateInterval
                          };
            // The handler is wired here, but ticks only begin once Start succeeds.
            this.timer.Tick += Timer_Tick;
        }

        /// <summary>
        /// This method starts diagram controller.
        /// </summary>
        public void Start()
        {
            // With no registered consumers, nothing is started and the started flag stays false.
            if (registeredDataConsumers.Count > 0)
            {
                Logger.Debug("Trying to start diagram controller!");

                // The wall-clock start is taken before delivery begins and is handed to the
                // diagrams together with the provider's offset.
                this.measurementStart = DateTime.Now;
                               
                try
                {
                    // On a provider error the exception is logged and rethrown, so the timer is
                    // not started and the flag stays false.
                    this.measurementStartOffset = this.measureDataProvider.StartDataDelivery();
                }
                catch (MeasureDataProviderErrorException e)
                {
                    Logger.Error("Starting diagram controller failed! - " + e.Error(), e);
                    throw;
                }

                //Invoke "SetMeasurementStartValues()" method for all registered diagrams
                foreach (var diagram in this.registeredDiagrams.Values)
                {
                    ((DiagramControl) diagram).SetMeasurementStartValues(measurementStart, measurementStartOffset, LorvaToForm.TimeInterval);
                }                
                // The timer starts only after every diagram has its start values, so the first
                // tick never reaches a diagram without them.
                this.timer.Start();
                this.isDiagramControllerStarted = true;
            }

            Logger.Debug("Starting diagram controller succeeded!");
        }

        /// <summary>
        /// This method stops diagram controller.
        /// </summary>
        public void Stop()
        {
            Logger.Debug("Trying to stop diagram controller!");

            // The timer stops before delivery stops, so no tick reads the queues while the
            // provider shuts down.
            this.timer.Stop();
            // The flag is cleared before the provider call, so it reads false even when
            // StopDataDelivery throws.
            this.isDiagramControllerStarted = false;

            try
            {
                this.measureDataProvider.StopDataDelivery();
            }
            catch (MeasureDataProviderErrorException e)
            {
                Logger.Error("Stopping diagram controler failed! - " + e.Error(), e);
                throw;
            }

            // Each queue is asked for its remaining values and the result is dropped, leaving the
            // queues read out after a stop.
            foreach (var consumerDataQueue in this.consumerDataQueues.Values)
            {
                ((ArctionLightningChartLib.ConsumerDataQueue)consumerDataQueue).GetAllChannelMeasurementValues();
            }

            Logger.Debug("Stopping diagram controller succeeded!");
        }

        /// <summary>
        /// This method registers measurement system.
        /// </summary>
        /// <param name="measurementConfiguration">MeasurementConfigurationType instance to be registered.</param>
        public void RegisterMeasurementSystem(MeasurementConfigurationType measurementConfiguration)
        {
            try
            {
                Logger.Debug("Trying to register measurement configuration!");

                // 134217728 is 2^27 (128 × 1024 × 1024); the provider's error information goes to
                // the shared MeasureDataProviderErrorInformationHandler instance.
                var parameter = new MeasurementSystemRegisterParameter()
                                     {
                                         CommonBufferSize = 134217728,
                                         MeasurementConfiguration = measurementConfiguration,
                                         MeasureDataProviderErrorInformationHandler = Singleton<MeasureDataProviderErrorInformationHandler>.Instance
                                     };

                this.measureDataProvider.RegisterMeasurementSystem(parameter);
                Logger.Debug("Registering measurement configuration succeeded!");
                
            }
            catch (MeasureDataProviderErrorException e)
            {
                Logger.ErrorFormat("Registering measurement configuration failed! Error: {0}", e.Error());
                throw;
            }        
        }

        /// <summary>
        /// This method unregisters measurement system.
        /// </summary>        
        public void UnregisterMeasurementSystem()
        {
            try
            {
                Logger.Debug("Trying to unregister measurement configuration!");
                this.measureDataProvider.UnregisterMeasurementSystem();

                // Local registrations are cleared only after the provider has unregistered; on a
                // provider error they stay as they were.
                this.CleanUp();
            }
            catch (MeasureDataProviderErrorException e)
            {
                Logger.Error("Unregistering measurement configuration failed! - " + e.Error(), e);
                throw;
            }   
        }

        /// <summary>
        /// This method registers consumer(s).
        /// </summary>
        /// <param name="diagrams">List of data consumer(s) to register</param>
        public void RegisterConsumers(Dictionary<IDiagramDataUpdatable, List<DataDeliveryParameter>> diagrams)
        {
            try
            {
                Logger.Debug("Trying to register consumer(s)!");                

                foreach (var diagram in diagrams.Keys)
                {
                    // Diagrams are keyed by their own DiagramId, so a diagram passed again adds
                    // its channels to the existing entry instead of a second entry.
                    var diagramId = diagram.DiagramId;

                    var dataDeliveryParameterList = diagrams[diagram];

                    if (this.registeredDiagrams.ContainsKey(diagramId))
                    {
                        // Appends the new consumer ids to the channel list the diagram already
                        // has.
                        this.diagramChannels[diagramId].AddRange(ExtractConsumerIdentifiers(dataDeliveryParameterList));
                    }
                    else
                    {
                        this.registeredDiagrams.Add(diagramId, diagram);
                        this.diagramChannels.Add(diagramId, ExtractConsumerIdentifiers(dataDeliveryParameterList));
                    }

                    foreach (DataDeliveryParameter item in diagrams[diagram])
                    {
                        var consumerId = item.ConsumerId;
                       
                        // A new queue is created for every parameter, and the same object is
                        // stored in consumerDataQueues and registeredDataConsumers.
                        var dataQueue = new ArctionLightningChartLib.ConsumerDataQueue();

                        // Dictionary.Add throws on a consumer id that is already registered; the
                        // catch below logs and rethrows it.
                        this.consumerDataQueues.Add((int)consumerId, dataQueue);
                        this.dataDeliveryParameters.Add((int)item.ConsumerId, item);
                        this.registeredDataConsumers.Add(item, dataQueue);

                        // Throws KeyNotFoundException if RegisterDataRecordings has not registered
                        // this data source before.
                        this.physicalChannelDataConsumers[item.DataSourceId].Add((int)consumerId);
                    }
                }

                // Must run after the loop: it looks up each consumer's queue in
                // consumerDataQueues, which the loop has just filled.
                var consumersToRegister = GetDataConsumerRegisterParameters(diagrams.Values.ToList());

                // An empty input leaves nothing to hand to the provider, so the provider call is
                // skipped.
                if (consumersToRegister.Count > 0)
                {
                    this.measureDataProvider.RegisterDataConsumer(consumersToRegister);
                }

                Logger.Debug("Registering consumer(s) succeeded ! ");
            }
            catch (Exception e)
            {
                // Every exception type is logged here, including dictionary errors, and then
                // rethrown unchanged.
                Logger.Error("Registering consumer(s) failed!", e);
                throw;
            }
        }

        /// <summary>
        /// This method unregisters consumers.
        /// </summary>
        /// <param name="consumers">List of data consumer(a) to unregister.</param>
        public void UnregisterConsumers(Dictionary<int, List<int>> consumers)
        {
            try
            {
                Logger.Debug("Trying to unregister consumer(s)!");

                foreach (int diagramIdentifier in consumers.Keys)
                {
                    var consumersToUnregister = consumers[diagramIdentifier];

                    if (consumersToUnregister.Count > 0)
                    {
                        foreach (int consumer in consumersToUnregister)
                        {
                            // Takes the consumer out of the diagram's list; once the list is
                            // empty, the diagram stops receiving ticks.
                            this.diagramChannels[diagramIdentifier].Remove(consumer);

                            if (this.diagramChannels[diagramIdentifier].Count == 0)
                            {
                                this.diagramChannels.Remove(diagramIdentifier);
                                this.registeredDiagrams.Remove(diagramIdentifier);
                            }

                            this.consumerDataQueues.Remove(consumer);

                            // The stored parameter is read here and on the next line before it is
                            // removed, because it supplies both the data source id and the key of
                            // registeredDataConsumers.
                            this.physicalChannelDataConsumers[this.dataDeliveryParameters[consumer].DataSourceId].Remove(consumer);
                            this.registeredDataConsumers.Remove(dataDeliveryParameters[consumer]);
                            this.dataDeliveryParameters.Remove(consumer);
                        }

                        // Runs after the local maps are updated; the provider is then told, once
                        // per diagram, to stop feeding these consumer ids.
                        var consumerIds = GetDataConsumerUnregisterIds(consumersToUnregister);

                        this.measureDataProvider.UnregisterDataConsumers(consumerIds);
                    }
                    else
                    {
                        // A diagram without channels only leaves the registered diagrams, so no
                        // later measurement updates it.
                        this.diagramChannels.Remove(diagramIdentifier);
                        this.registeredDiagrams.Remove(diagramIdentifier);
                    }
                }

                Logger.Debug("Unregistering consumer(s)! succeeded!");
            }
            catch (MeasureDataProviderErrorException e)
            {
                Logger.Error("Unregistering consumers failed! - " + e.Error(), e);
                throw;
            }
        }

        /// <summary>
        /// This method registers for new data recordings.
        /// </summary>
        /// <param name="physicalChannels">Collection of physical channels to register.</param>
        public void RegisterDataRecordings(ICollection<string> physicalChannels)
        {
            var dataRecordingsToRegister = new List<string>();

            // The filter is lazy and the loop body adds to the dictionary, so a name repeated in
            // the input is registered once. Example: with A known and input A, B, B, only B is
            // added and sent.
            foreach (var physicalChannel in physicalChannels.Where(physicalChannel => !this.physicalChannelDataConsumers.ContainsKey(physicalChannel)))
            {
                // Starts the channel with no consumers; RegisterConsumers later appends consumer
                // ids to this list.
                this.physicalChannelDataConsumers.Add(physicalChannel, new List<int>());
                
                dataRecordingsToRegister.Add(physicalChannel);
            }

            try
            {
                if (dataRecordingsToRegister.Count > 0)
                {
                    this.measureDataProvider.RegisterDataRecordings(dataRecordingsToRegister);
                }
            }
            catch (MeasureDataProviderErrorException e)
            {
                // The channels stay unknown, so a later call registers them again.
                foreach (var physicalChannel in dataRecordingsToRegister)
                {
                    this.physicalChannelDataConsumers.Remove(physicalChannel);
                }
                Logger.Error("Registering data recordings failed! - " + e.Error(), e);
                throw;
            }
        }

        /// <summary>
        /// This method unregisters for new data recordings.
        /// </summary>
        /// <param name="physicalChannels">Collection of physical channels to unregister.</param>
        public void UnregisterDataRecordings(ICollection<string> physicalChannels)
        {
            // Only channels that are known and have no consumers left qualify; ToList evaluates
            // the filter once, before anything is removed.
            var dataRecordingsToUnregister = physicalChannels.Where(
                physicalChannel => this.physicalChannelDataConsumers.ContainsKey(physicalChannel) &&
                    this.physicalChannelDataConsumers[physicalChannel].Count == 0).ToList();

            try
            {
                if (dataRecordingsToUnregister.Count > 0)
                {
                    // Goes through the IMeasureDataProvider property, which returns the same
                    // provider instance as the field.
                    this.MeasureDataProvider.UnregisterDataRecordings(dataRecordingsToUnregister);
                    
                    // Local entries are removed only after the provider call succeeds, so on
                    // failure the channels stay registered here.
                    foreach (var physicalChannel in dataRecordingsToUnregister)
                    {
                        this.physicalChannelDataConsumers.Remove(physicalChannel);
                    }
                }
            }
            catch (MeasureDataProviderErrorException e)
            {
                Logger.Error("Unregistering data recordings failed! " + e.Error(), e);
                throw;
            }
        }

        /// <summary>
        /// This method changes data delivery rates of the given channels.
        /// </summary>
        /// <param name="consumerIdList">Channel(s) to change data delivery rate</param>
        public void ChangeDataDeliveryRates(List<int> consumerIdList)
        {
            try
            {
                var consumerList = new List<DataDeliveryChangeParameter>(consumerIdList.Count);               

                Logger.Debug("Trying to change data delivery rates!");                

                // Sends the properties already stored per consumer, so
                // UpdateDataDeliveryProperties must run first for new values to reach the
                // provider. An unknown id throws KeyNotFoundException, which this catch does not
                // handle.
                consumerList.AddRange(consumerIdList.Select(consumerId => new DataDeliveryChangeParameter((uint)consumerId, this.dataDeliveryParameters[consumerId].Properties)));

                this.measureDataProvider.ChangeDataConsumerProperties(consumerList);

                Logger.Debug("Changing channel data delivery rates succeeded!");
            }
            catch (MeasureDataProviderErrorException e)
            {
                Logger.Error("Changing channel data delivery rates failed! - " + e.Error(), e);
                throw;
            }
        }

        /// <summary>
        /// This method updates data delivery properties of given diagrams.
        /// </summary>
        /// <param name="consumerPixelTimeRatioMap">Consumer (channel and diagram) to data rate mapping</param>
        public void UpdateDataDeliveryProperties(IDictionary<int, int> consumerPixelTimeRatioMap)
        {
            // Changes only local state; the provider sees the new values once
            // ChangeDataDeliveryRates is called for these consumers.
            foreach (var consumerId in consumerPixelTimeRatioMap.Keys)
            {
                var dataDeliveryParameterOld = this.dataDeliveryParameters[consumerId];
                // Builds a replacement that keeps consumer, group, data source and refresh rate,
                // and takes the second property from the map with the third set to 0. Example: a
                // map entry 7 → 40 gives consumer 7 new properties with its old refresh rate, 40
                // and 0.
                var modifiedParameter = new DataDeliveryParameter()
                                            {
                                                ConsumerId = (uint)consumerId,
                                                GroupId = dataDeliveryParameterOld.GroupId,
                                                DataSourceId = dataDeliveryParameterOld.DataSourceId, 
                                                Properties = new DataDeliveryProperties((dataDeliveryParameterOld.Properties.RefreshRate), (uint)consumerPixelTimeRatioMap[consumerId], 0)
                                            };

                this.dataDeliveryParameters[consumerId] = modifiedParameter;

                // registeredDataConsumers is keyed by the parameter object, and
                // UnregisterConsumers removes by the parameter stored in dataDeliveryParameters,
                // so the key must follow the replacement made just above.
                this.registeredDataConsumers.ChangeKey(dataDeliveryParameterOld, modifiedParameter);
            }
        }

        /// <summary>
        /// This method cleans up diagram controller.
        /// </summary>
        private void CleanUp()
        {
            // Empties all six registration maps; the timer, the started flag and the measurement
            // start values are left unchanged.
            this.registeredDiagrams.Clear();
            this.diagramChannels.Clear();
            this.consumerDataQueues.Clear();
            this.registeredDataConsumers.Clear();
            this.dataDeliveryParameters.Clear();
            this.physicalChannelDataConsumers.Clear();
        }

        /// <summary>
        /// This method returns DataDeliveryParameter identifier list for the given DataDeliveryParameter list.
        /// </summary>
        /// <param name="dataDeliveryParameterList">DataDeliveryParameter list</param>
        /// <returns>DataDeliveryParameter identifier list</returns>
        private static List<int> ExtractConsumerIdentifiers(IEnumerable<DataDeliveryParameter> dataDeliveryParameterList)
        {
            // Consumer ids are uint in the parameters and int in the local dictionaries; this cast
            // bridges the two.
            return dataDeliveryParameterList.Select(dataDeliveryParameter => (int) dataDeliveryParameter.ConsumerId).ToList();
        }
        
        /// <summary>
        /// This method returns DataConsumerRegisterParameter instances for the given DataDeliveryParameter list.
        /// </summary>
        /// <param name="consumersToRegister">DataConsumerRegisterParameter instances to create data register parameter instances</param>
        /// <returns>DataRegisterParameter instances</returns>
        private ICollection<DataConsumerRegisterParameter> GetDataConsumerRegisterParameters(IEnumerable<IEnumerable<DataDeliveryParameter>> consumersToRegister)
        {
            // Flattens every diagram's parameter list into one collection and pairs each parameter
            // with its queue; the queue must already be in consumerDataQueues.
            return
                consumersToRegister.SelectMany(dataDeliveryParameterList => dataDeliveryParameterList,
                                               (dataDeliveryParameterList, dataDeliveryParameter) =>
                                               new DataConsumerRegisterParameter()
                                                   {
                                                       DataDeliveryParameter =
                                                           dataDeliveryParameter,
                                                       MeasureDataConsumer =
                                                           this.consumerDataQueues[
                                                               (int)
                                                               dataDeliveryParameter.ConsumerId]
                                                   }).ToList();
        }

        /// <summary>
        /// This method creates DataConsumerUnregisterParameter instances
        /// for the given DataConsumerUnregisterParameter instances.
        /// </summary>
        /// <param name="consumersToUnregister">DataConsumerUnregisterParameter instances to create data unregister parameter instances</param>
        /// <returns>DataUnregisterParameter instances</returns>
        private ICollection<uint> GetDataConsumerUnregisterIds(IEnumerable<int> consumersToUnregister)
        {
            // Casts each int id back to the uint form the provider expects.
            return consumersToUnregister.Select(consumerId => (uint)consumerId).ToList();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Walks only registered diagrams, so a diagram removed by UnregisterConsumers gets
                // no further updates.
                foreach (var diagramIdentifier in this.registeredDiagrams.Keys)
                {
                    // A fresh map per diagram, so a diagram receives only its own consumers'
                    // values.
                    this.channelMeasuredValues = new Dictionary<int, IList<IEnumerable<MeasurementValue>>>();
                    
                    foreach (var consumer in this.diagramChannels[diagramIdentifier])
                    {
                        // The queue is cast to ArctionLightningChartLib.ConsumerDataQueue, so
                        // every queue registered here must be of that type.
                        var data = ((ArctionLightningChartLib.ConsumerDataQueue)this.consumerDataQueues[consumer]).GetAllChannelMeasurementValues();

                        // Only non-null results are added to the diagram's map.
                        if (data != null)
                        {
                            this.channelMeasuredValues.Add(consumer, data);
                        }                        
                    }

                    // Each diagram is updated right after its own values are collected, so the
                    // update runs once per diagram per tick.
                    this.registeredDiagrams[diagramIdentifier].UpdateDiagram(this.channelMeasuredValues);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the timer keeps running. Diagrams
                // not yet reached on that tick are skipped until the next one.
                Logger.Error("Updating all registered consumers failed!", ex);
            }
        }
    }
}
