using DE.Velmerix.View.Common;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using DE.Velmerix.Interfaces.MeasureDataProvider;
using Config = DE.Velmerix.View.Data.ViewConfiguration;

namespace DE.Velmerix.View.Logic {
    /// <summary>
    /// This class provides different methods to check how the configuration of channels in the measurement configuration and a given view configuration match.
    /// </summary>
    public static class ViewConfigurationChecker {

        /// <summary>
        /// Creates a view configuration consisting of only channels existent in a given measurement configuration.
        /// </summary>
        /// <param name="measurementConfiguration">A measurement configuration</param>
        /// <param name="viewConfiguration">A view configuration</param>
        /// <returns>A new view configuration without view configuration channels not existent in a given measurement configuration.</returns>
        public static ViewConfigurationCheckResult CheckViewConfiguration(MeasurementConfigurationType measurementConfiguration, Config.ViewConfigurationType viewConfiguration) {

            // We create a set of view configuration channels.
            ISet<Config.ChannelType> viewConfigurationChannelSet = GetViewConfigurationChannels(viewConfiguration);
            // Holds each display name only once, even when several diagrams or channels with
            // different IDs share the name, so its count can fall below the number of failed
            // channels; the check state below therefore counts the channels themselves.
            List<string> nonMatchingChannelNames = new List<string>();
            List<Config.DiagramType> validDiagrams = new List<Config.DiagramType>(); 

            // We map the existing channel IDs of a measurement configuration to the related channels.
            IDictionary<string, ChannelBaseType> channelMap = GetMeasurementConfigurationChannels(measurementConfiguration);

            // Diagrams are rebuilt rather than filtered in place, so the input view configuration
            // is never modified.
            foreach (Config.DiagramType diagram in viewConfiguration.Diagrams.Diagram) {

                // Only name and comment are copied; any other diagram settings are not carried
                // into the valid configuration.
                Config.DiagramType validDiagram = new Config.DiagramType {
                    Name = diagram.Name,
                    Comment = diagram.Comment,
                };
                List<Config.ChannelType> validChannels = new List<Config.ChannelType>();

                // A diagram without a channel array is treated as empty and is then dropped as
                // having no valid channel.
                if (diagram.Channel != null) {
                    foreach (Config.ChannelType viewConfigurationChannel in diagram.Channel) {
                        // Only diagram channels existing in the map of measurement configuration channels are added.
                        if (channelMap.ContainsKey(viewConfigurationChannel.ChannelId)) {
                            validChannels.Add(viewConfigurationChannel);
                        } else if (!nonMatchingChannelNames.Contains(viewConfigurationChannel.DisplayName)) {
                            nonMatchingChannelNames.Add(viewConfigurationChannel.DisplayName);
                        }
                    }
                }
                // Each kept channel is the same object as in the input configuration; only the
                // arrays are new.
                validDiagram.Channel = validChannels.ToArray();

                // Only if a diagram in the configuration has at least one valid channel, the diagram is added to the valid view configuration.
                if (validDiagram.Channel.Any()) {
                    validDiagrams.Add(validDiagram);
                }
            }

            // Diagram-level display settings are copied unchanged even when no diagram survives.
            ViewConfigurationCheckResult checkResult = new ViewConfigurationCheckResult {
                NonMatchingChannelNames = nonMatchingChannelNames,
                ValidViewConfiguration = new Config.ViewConfigurationType {
                    Diagrams = new Config.DiagramsType {
                        ShowDigitalDisplay = viewConfiguration.Diagrams.ShowDigitalDisplay,
                        ShowLegend = viewConfiguration.Diagrams.ShowLegend,
                        ScrollMode = viewConfiguration.Diagrams.ScrollMode,
                        TimeInterval = viewConfiguration.Diagrams.TimeInterval,
                        TimeMode = viewConfiguration.Diagrams.TimeMode,
                        Diagram = validDiagrams.ToArray()
                    }
                }
            };
            // The missing channels are counted as channel objects, not as display names, so two
            // missing channels that share a name still make No_Matching when nothing else is left.
            // A configuration with no channels at all counts as Total_Matching.
            int nonMatchingChannelCount = viewConfigurationChannelSet.Count - validDiagrams.Sum(validDiagram => validDiagram.Channel.Length);
            if (nonMatchingChannelNames.Count == 0) {
                checkResult.CheckState = ViewConfigurationCheckState.Total_Matching;
            } else if (nonMatchingChannelCount < viewConfigurationChannelSet.Count) {
                checkResult.CheckState = ViewConfigurationCheckState.Partial_Matching;
            } else if (nonMatchingChannelCount == viewConfigurationChannelSet.Count) {
                checkResult.CheckState = ViewConfigurationCheckState.No_Matching;
            }
            return checkResult;
        }

        /// <summary>
        /// Maps the IDs of all measurement configuration channels to the related objects if each channel.
        /// </summary>
        /// <param name="measurementConfiguration">A measurement configuration.</param>
        /// <returns>A map of measurement configuration channel IDs.</returns>
        private static IDictionary<string, ChannelBaseType> GetMeasurementConfigurationChannels(MeasurementConfigurationType measurementConfiguration) {
            // Add throws on a duplicate channel ID, so IDs must be unique across all devices of
            // the bus.
            IDictionary<string, ChannelBaseType> channelIdMap = new Dictionary<string, ChannelBaseType>();

            // Only the first item of the measurement configuration is inspected; any further items
            // are ignored.
            CanBusType canBusType = measurementConfiguration.Items[0] as CanBusType;
            XCPGatewayType xcpGatewayType = measurementConfiguration.Items[0] as XCPGatewayType;

            if (canBusType != null) {
                foreach (MessageBasedChannelType channel in canBusType.CANDevices.SelectMany(d => d.CANChannel)) {
                    channelIdMap.Add(channel.ChannelId, channel);
                }
            }
            if (xcpGatewayType != null) {
                foreach (MemoryVariableBasedChannelType channel in xcpGatewayType.GatewayDevices.SelectMany(d => d.GatewayChannel)) {
                    channelIdMap.Add(channel.ChannelId, channel);
                }
            }
            return channelIdMap;
        }

        /// <summary>
        /// Returns an unordered set of channels in a view configuration.
        /// </summary>
        /// <param name="viewConfiguration">A view configuration.</param>
        /// <returns>An unordered set of channels in a view configuration.</returns>
        private static ISet<Config.ChannelType> GetViewConfigurationChannels(Config.ViewConfigurationType viewConfiguration) {
            // The set relies on the channel type's own equality, so equal channels in several
            // diagrams count once.
            ISet<Config.ChannelType> channelSet = new HashSet<Config.ChannelType>();

            foreach (Config.ChannelType channel in viewConfiguration.Diagrams.Diagram.Where(diagram => diagram.Channel != null).SelectMany(diagram => diagram.Channel)) {
                channelSet.Add(channel);
            }

            return channelSet;
        }

        public sealed class ViewConfigurationCheckResult {

            private Config.ViewConfigurationType validViewConfiguration;

            private List<string> nonMatchingChannelNames;

            private ViewConfigurationCheckState checkState;


            public List<string> NonMatchingChannelNames {
                get {
                    return nonMatchingChannelNames;
                }
                set {
                    nonMatchingChannelNames = value;
                }
            }

            public Config.ViewConfigurationType ValidViewConfiguration {
                get {
                    return validViewConfiguration;
                }
                set {
                    validViewConfiguration = value;
                }
            }
            public ViewConfigurationCheckState CheckState {
                get {
                    return checkState;
                }
                set { checkState = value; }
            }
        }

        /// <summary>
        /// The default value of this enum is No_Matching, which a new result holds until a state is
        /// set.
        /// </summary>
        public enum ViewConfigurationCheckState {
            No_Matching,
            Partial_Matching,
            Total_Matching
        }
    }
}
