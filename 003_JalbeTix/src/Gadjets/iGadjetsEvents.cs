using System;

namespace JalbeTix.Gadjets
{
    /// <summary>
    /// The callbacks only reach clients whose Type, IdH and IdL equal bytes 2, 3 and 4 of the
    /// packet.
    /// </summary>
    public interface iGadjetsEvents
    {
        void OnDataReceive(Packed pack);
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
