/*
 * Finds JalbeTix adapters and keeps the ones it finds in a list. Init probes a USB adapter and
 * then a COM adapter. Each one whose Search succeeds is named, added to the list and announced
 * through OnAdapterConnected. Adapters then exposes the list as an array, and Close disconnects
 * every adapter in it.
 */
using System;
using System.IO.Ports;
using JalbeTix.Gadjets;
using System.Collections;

namespace JalbeTix.Connector
{
    /// <summary>
    /// Класс обеспечивает коммуникацию устройтсв с адаптером JalbeTix,
    /// хранит в себе список всех доступных 
    /// </summary>
    public class Connector
    {

        public delegate void EventHandler(aIrdaAdapter sender);//определение тпа делегата
        public static event EventHandler OnAdapterConnected;//событие обнаружение адаптера
        public static event EventHandler OnAdapterDisconnected;//событие отключения адаптера

        ArrayList adapters = new ArrayList();//список подключенных устройств

        /// <summary>
        /// Список доступных(подключенных) адаптеров
        /// </summary>
        public int Count
        {
            get
            {
                return adapters.Count;
            }
        }

        public aIrdaAdapter[] Adapters
        {
            get
            {
                // Copies the list into a new aIrdaAdapter array on each call, so replacing
                // elements of the returned array does not change the list.
                return (aIrdaAdapter[])adapters.ToArray(typeof(aIrdaAdapter)); 
            }
        }

        /// <summary>
        /// Метод инициализирует Connector
        /// </summary>
        public int Init()
        {
            UsbJalbeTix usbAdapter = new UsbJalbeTix();
            if (usbAdapter.Search())
            {
                usbAdapter.Name = "UsbAdapter";
                adapters.Add(usbAdapter);
                if (OnAdapterConnected != null)
                {
                    OnAdapterConnected(usbAdapter);
                }
            }

            ComJalbeTix comAdapter = new ComJalbeTix();
            if (comAdapter.Search())
            {
                comAdapter.Name = "ComAdapter";
                adapters.Add(comAdapter);  
                if (OnAdapterConnected != null)
                {
                    OnAdapterConnected(comAdapter);
                }
            }
            // Init never clears the list, so a second call adds any newly found adapters after the
            // earlier ones, and the returned count includes both.
            return adapters.Count;
        }

        public void DisconnectAdapter(aIrdaAdapter a)
        {
           a.Disconnect();
        }

        public void DisconnectAdapter(int id)
        {
            // Indexes follow discovery order, with USB first and then COM when both are found. An
            // index outside the list makes ArrayList throw ArgumentOutOfRangeException.
            DisconnectAdapter(adapters[id] as aIrdaAdapter);
        }

        /// <summary>
        /// Close only disconnects the ports. The adapters stay in the list, so Count and Adapters
        /// still report them.
        /// </summary>
        public void Close()
        {
            foreach (aIrdaAdapter adapter in adapters)
            {
                DisconnectAdapter(adapter);
            }
        }

    }
}
