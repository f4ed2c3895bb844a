/*
 * Models alarm history rows for a bound list view. AlarmHistory is one row whose seven values are
 * set by the constructor and later through properties that each raise PropertyChanged with the
 * property's name, so a bound cell refreshes when, for example, CheckItem or SelColor changes.
 * ViewAlarmHistory owns the list of rows and appends new ones through AddAlarmHistory.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media;

namespace SelsaVan
{
    public class AlarmHistory : INotifyPropertyChanged
    {
        private bool _checkItem;
        private string _num;
        private string _message;
        private string _occurTime;
        private string _time;
        private string _comment;
        private Brush _selColor;

        #region Constructor
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copying the event to a local before the null test means a handler removed between the
        /// test and the call cannot leave a null to invoke; with no subscribers nothing is raised.
        /// </summary>
        public void OnPropertyChanged(string name)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// The constructor writes the fields directly, so building a row raises no PropertyChanged.
        /// </summary>
        public AlarmHistory(bool CheckItem, string Num, string Message, string OccurTime, string Time, string Comment, Brush SelColor)
        {
            _checkItem = CheckItem;
            _num = Num;
            _message = Message;
            _occurTime = OccurTime;
            _time = Time;
            _comment = Comment;
            _selColor = SelColor;
        }
        #endregion // Constructor

        #region Properties
        public bool CheckItem
        {
            get { return _checkItem; }
            set
            {
                // Each setter raises the event even when the new value equals the old one.
                _checkItem = value;
                OnPropertyChanged("CheckItem");
            }
        }

        public string Num
        {
            get { return _num; }
            set
            {
                _num = value;
                OnPropertyChanged("Num");
            }
        }
        public string Message
        {
            get { return _message; }
            set
            {
                _message = value;
                OnPropertyChanged("Message");
            }
        }
        public string OccurTime
        {
            get { return _occurTime; }
            set
            {
                _occurTime = value;
                OnPropertyChanged("OccurTime");
            }
        }
        public string Time
        {
            get { return _time; }
            set
            {
                _time = value;
                OnPropertyChanged("Time");
            }
        }
        public string Comment
        {
            get { return _comment; }
            set
            {
                _comment = value;
                OnPropertyChanged("Comment");
            }
        }
        public Brush SelColor
        {
            get { return _selColor; }
            set
            {
                _selColor = value;
                OnPropertyChanged("SelColor");
            }
        }
        #endregion
    }

    internal class ViewAlarmHistory
    {
        public ViewAlarmHistory() 
        {
            // Each ViewAlarmHistory starts with its own empty list, so AddAlarmHistory can append
            // straight away.
            _ObjList = new List<AlarmHistory>();
        }
        public void AddAlarmHistory(bool CheckItem, string Num, string Message, string OccurTime, string Time, string Comment, Brush SelColor) 
        {
            _ObjList.Add(new AlarmHistory(CheckItem, Num, Message, OccurTime, Time, Comment, SelColor));
        }

        /// <summary>
        /// Built as a plain List, which raises no collection-change events, so a view bound to
        /// ObjList is not told of rows that AddAlarmHistory adds later.
        /// </summary>
        private IList<AlarmHistory> _ObjList;
        
        public IList<AlarmHistory> ObjList
        {
            get { return _ObjList; }
            // Replacing the list makes later AddAlarmHistory calls append to the new one, and
            // ObjList raises no change notice when it is swapped.
            set { _ObjList = value; }
        }
    }
}
