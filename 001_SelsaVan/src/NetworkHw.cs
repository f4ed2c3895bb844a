/*
 * Data objects describing one master and its slaves for display. Each slave carries its position,
 * network type, address, connection flag and background brush.
 */
using System;

namespace SelsaVan
{
    public class NetworkHw
    {
        public string MasterName { get; set; }
        public string ImagePath { get; set; }

        /// <summary>
        /// An ObservableCollection, so bound lists update when slaves are added or removed; the
        /// constructor creates it empty.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SlaveElement> Slaves { get; set; }
        public bool IsEn { get; set; }
        public int nCount { get; set; }

        public NetworkHw()
        {
            Slaves = new System.Collections.ObjectModel.ObservableCollection<SlaveElement>();
        }
    }


    public class SlaveElement
    {
        public string SlaveName { get; set; }
        public int nPos { get; set; }
        public int nPosXmlModel { get; set; }
        public string ImagePath { get; set; }
        public Byte NetType { get; set; }
        public string IpAddress { get; set; }
        public string Rs422NodeID { get; set; }
        public Boolean isConnected { get; set; }
        public System.Windows.Media.SolidColorBrush Background { get; set; }
    }
}
