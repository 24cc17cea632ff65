using System.Windows.Forms;

namespace DWLPRSrv
{
	// rise a digital input has ben triggered event
	public delegate void DigitalInputStatusChangeHandler(object sender, int deviceID, int pin, bool status);

	/// <summary>
	/// Contract for digital I/O sensors loaded by Plugin.GetSensorPlugin; pins are addressed by
	/// device ID and pin number, and input changes come through DigitalInputStatusChange.
	/// </summary>
	public interface ISensor
	{
		// init
		bool Init();

		// get sensor name
		string Name { get; }
		// get pin count
		int GetPinCount();
		// get pin state
		bool GetPin(int deviceID, int pin);
		// set pin state
		bool SetPin(int deviceID, int pin, bool state);
		// event used to signal that a digital input changed
		event DigitalInputStatusChangeHandler DigitalInputStatusChange;
		//call configuration
		void ShowConfiguration();
	}
}
