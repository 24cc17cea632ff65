using System;

namespace ObnoRel
{
    /// <summary>
    /// A wagon passing a sensor: when, its number, direction and lane, and the sensor times.
    /// </summary>
    [Serializable]
    public class WagonRecord : IDWDataRecord
    {
        public long ID { get; set; }

        public DateTime dt;
        public string number;
        public int direction;
        public int lane;
        public int manual;
        public int processor_nr;
        public int back_processor_nr;
        public string cfg;
        public DateTime sensor_on;
        public DateTime sensor_off;
        public int sensor_on_msec;
        public int sensor_off_msec;
        public int confirmed;
    }
}
