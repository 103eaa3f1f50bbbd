/*
 * Declares the contract of a measurement data provider: registering a measurement system, data
 * consumers and recordings, listing import and export formats, importing, exporting, loading and
 * saving measurements, and starting, holding, repositioning and stopping data delivery.
 */
using DE.Velmerix.Interfaces.MeasureDataProvider.DataTypes;
using System.Collections.Generic;

namespace DE.Velmerix.Interfaces.MeasureDataProvider.Interfaces
{
	public interface IMeasureDataProvider
	{
		void RegisterMeasurementSystem(MeasurementSystemRegisterParameter measurementSystemRegisterParameter);

		void UnregisterMeasurementSystem();

		void RegisterDataConsumer(ICollection<DataConsumerRegisterParameter> dataConsumers);

		/// <summary>
		/// Consumers are registered with parameter objects but removed by uint values.
		/// </summary>
		void UnregisterDataConsumers(ICollection<uint> dataConsumers);

		void RegisterDataRecordings(ICollection<string> dataRecordings);

		void UnregisterDataRecordings(ICollection<string> dataRecordings);

		ICollection<DataFormatDescription> GetAvailableImportFormats();

		ICollection<DataFormatDescription> GetAvailableExportFormats();

		MeasurementImportData ImportMeasurement(string importFile, DataFormatType dataFormatType);

		void ExportMeasurement(string exportFile, MeasurementExportData measurementExportData);

		MeasurementLoadData LoadMeasurement(string sourceFile);

		void SaveMeasurement(string destinationFile, MeasurementSaveData measurementSaveData);

		/// <summary>
		/// Stopping takes no argument, so the returned uint is not needed to end delivery.
		/// </summary>
		uint StartDataDelivery();
		void StopDataDelivery();

		void HoldDataDelivery(ICollection<uint> dataConsumerGroups);

		void GotoAndDeliverData(ICollection<GotoForGroupParameter> gotoParameter);

		void ChangeDataConsumerProperties(ICollection<DataDeliveryChangeParameter> changedDataConsumers);
	}
}
