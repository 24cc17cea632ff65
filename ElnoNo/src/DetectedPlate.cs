/*
 * Pairs a recognised plate with the local time at which the record was created.
 */
using System;
using DWLPREngine;

namespace ElnoNo
{
    public class DetectedPlate
    {
        public LPRPlate plate;
        public DateTime dateTime;

        public DetectedPlate(LPRPlate plate)
        {
            this.plate = plate;
            this.dateTime = DateTime.Now;
        }
    }
}
