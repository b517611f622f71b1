using System;

namespace JalbeTix.Gadjets
{
    /// <summary>
    /// Callbacks and identity that a device gives the connector.
    /// The callbacks only reach clients whose Type, IdH and IdL equal bytes 2, 3 and 4 of the
    /// packet.
    /// </summary>
    public interface iGadjetsEvents
    {
        void OnDataReceive(Packed pack);
        /// <summary>
        /// Receives the packet tied to the failed connection.
        /// </summary>
        void OnConnectionFail(Packed pack);

        byte Type
        {
            get;
        }

        byte IdH
        {
            get;
        }

        byte IdL
        {
            get;
        }
    }
}
