using System;
using System.Xml.Serialization;
using System.Security.Cryptography;
using UnityEngine.Purchasing.Security;

namespace UnityEngine.Purchasing.Security {
    public class GooglePlayTangle
    {
        public GooglePlayTangle ()
        {}

        public static byte[] Data() {
            return Obfuscator.DeObfuscate(data, order, key);
        }

        /// <summary>
        /// This is decoded once, when the static fields initialize, before any Data call reads it.
        /// </summary>
        private static byte[] data = System.Convert.FromBase64String("UtHf0OBS0drSUtHR0BtYsx44zn6FNAPEmI05p9v24DpzAp2dIFeCdmTGC6nuHI6ATXkQJInsRmrLlnZ4xs4TE1Jwdr1PdAP8wI3W3ohyJnY5SSY6xx83Ew4O89oHFz1jdSp0tuvBLnD1wR4BGOJcFsWKKfSQcZkb3JyFkmSbF125axxAUBS8JqSQ7XvTtf18QvjsHmXvz0y1BGgpYxZ7la4qP5irMPWKzsI87EmnU6Bs7fMrGHqaJ7I3CUf2IZCZ1rTFcVmaManza6ZNDsTZmKtly9KRTHoN1p7lGeBS0fLg3dbZ+laYVifd0dHR1dDTlYAVvQ1HmpMhKUeQfJmNQzQuuDTm/hE/Hwj1Rvk4TxU4kL/8aFtKmDAljrLTtertzdLT0dDR");
        private static int[] order = new int[] { 1,13,4,4,6,6,9,9,9,10,11,13,13,13,14 };
        private static int key = 208;
    }
}
