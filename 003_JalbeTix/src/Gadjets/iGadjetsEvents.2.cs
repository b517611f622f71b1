using System;
using System.Windows.Forms;

namespace JalbeTix.Gadjets
{
    /// <summary>
    /// Callbacks and identity that a device gives the connector.
    /// </summary>
    public interface iGadjetsEvents
    {
        void OnDataReceive(Packed pack);
        /// <summary>
        /// Receives the packet tied to the failed connection.
        /// </summary>
        void OnConnectionFail(Packed pack);

        Byte IdH
        {
            get;
        }

        Byte IdL
        {
            get;
        }

        Byte Type
        {
            get;
        }
    }
}
