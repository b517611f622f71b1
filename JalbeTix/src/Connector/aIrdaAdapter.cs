using System;
using System.IO.Ports;
using System.Threading;

namespace JalbeTix.Connector
{
    /// <summary>
    /// Базовый класс адаптера
    /// </summary>
    public abstract class aIrdaAdapter
    {
        public delegate void EventHandler(aIrdaAdapter adapter);//определение тпа делегата 
        /// <summary>
        /// Static event: raised for any adapter instance that disconnects.
        /// </summary>
        public static event EventHandler OnAdapterDisconnected;//событие отключения адаптера

        protected SerialPort port;//хранит в себе порт

        public abstract int BaudRate { get; set; }
        public abstract bool Search();

        private String name;
        /// <summary>
        /// Serializes Send and GetBuffer per adapter. Mutex is re-entrant on the same thread, so
        /// Send can call GetBuffer while holding it.
        /// </summary>
        private Mutex mutex = new Mutex(); 

        #region Properties

        /// <summary>
        /// Имя адаптера
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                name = value;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Метод для отправки данных в порт
        /// </summary>
        /// <param name="pack">Отправляемый пакет</param>
        /// <returns>Возвращает пакет - ответ от устройства</returns>
        public Packed Send(Packed pack)
        {
            return Send(pack.Data,pack.Delay);
        }

        /// <summary>
        /// Writes, waits delay milliseconds for the device to reply, then reads whatever has
        /// arrived. Too short a delay gives a partial reply.
        /// </summary>
        public Packed Send(byte[] pack, int delay)
        {
            Packed rtPack = null;
            try
            {
                // WaitOne sits inside try, so finally also releases after an exception thrown
                // while the mutex is held.
                mutex.WaitOne();
                // A closed port means the device was unplugged; listeners are told before the
                // exception is thrown.
                if(!port.IsOpen)
                {
                    Disconnect();
                    throw new AdapterException("Adapter disconnected");
                }
                port.Write(pack, 0, pack.Length);
                Thread.Sleep(delay);
                rtPack = GetBuffer();
                return rtPack;
            }
            catch (UnauthorizedAccessException oe)
            {
                Disconnect();
                throw new AdapterException("Adapter disconnected", oe);
            }
            finally
            {
                mutex.ReleaseMutex(); 
            }
        }

        /// <summary>
        /// Returns an empty packet when nothing has arrived.
        /// </summary>
        public Packed GetBuffer()
        {
            // The port check sits inside try, so finally releases the mutex when it throws.
            mutex.WaitOne();
            try
            {
                if(!port.IsOpen)
                {
                    Disconnect();
                    throw new AdapterException("Adapter disconnected");
                }
                // The read length is taken from BytesToRead, and bytes that arrive after that are
                // discarded by FlushBuffer. Nothing is read when no byte is waiting.
                Packed rtPack = new Packed(port.BytesToRead);
                if (rtPack.Count > 0)
                    port.Read(rtPack.Data, 0, rtPack.Count);
                FlushBuffer();
                return rtPack;
            }
            catch (UnauthorizedAccessException oe)
            {
                Disconnect();
                throw new AdapterException("Adapter disconnected", oe);
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        public void FlushBuffer()
        {
            if (!port.IsOpen) return;
            port.DiscardInBuffer();
        }

        public void Disconnect()
        {
            // Listeners are notified before the port is closed, even if it is already closed.
            if (OnAdapterDisconnected != null)
            {
                OnAdapterDisconnected(this);
            }
            try
            {
                if (port.IsOpen) port.Close();
            }
            catch{} 
        }

        #endregion
    }
}
