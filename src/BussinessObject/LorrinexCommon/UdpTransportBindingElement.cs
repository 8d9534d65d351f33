/*
 * Holds two separate time-to-live values: a configuration property limited to 0–255 and a plain
 * 16-bit one.
 */
using System;
using System.Configuration;
using System.Web;



namespace IxriDor.BussinessObject.LorrinexCommon
{
    internal class UdpTransportBindingElement
    {
        int timeToLive;

        /// <summary>
        /// Only configuration validation enforces the 0–255 range; the setter accepts any int.
        /// </summary>
        [IntegerValidator(MinValue = 0, MaxValue = 255)]
        [ConfigurationProperty("timeToLive")]
        public int TimeToLive
        {
            get
            { return timeToLive; }
            set
            { timeToLive = value; }
        }
        /// <summary>
        /// Separate from timeToLive; setting either property leaves the other unchanged.
        /// </summary>
        private Int16 _ttl;
        public Int16 Ttl
        {
            get { return _ttl; }
            set { _ttl = value; }

        }
    }
}
