/*
 * View model over a list of CiaDs402 rows. AddCiaObject passes its arguments to the CiaDs402
 * constructor in the same order, AddCiaObjectEmpty adds a default row, and DeleteAllItems empties
 * the list. The list is a plain List, so adding or removing rows raises no collection-change
 * notification by itself. UpdateCommand creates an Updater on first use; its CanExecute always
 * returns true and its Execute does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows;
using System.Windows.Media;

namespace SelsaVan
{
    class ViewModelCiaDs402
    {
        public ViewModelCiaDs402()
        {
            _ObjList = new List<CiaDs402>();
        }
        public void AddCiaObject(string ObjecIndex, string SubIndex, string Name, string ValDec, string ValHex,
            string FileValDec, string FileValHex,
            string DefValue, string DefValueDec, string RW, string DataType, string Unit1, string MinDec, string MaxDec, string MinHex, string MaxHex,
            Visibility vis, bool bReadOnly, Brush ColorText, string ParamSet, Brush BackColorRGB, Brush ForeColorRGB)
        {
            _ObjList.Add(new CiaDs402(ObjecIndex, SubIndex, Name, ValDec, ValHex, FileValDec, FileValHex,
                DefValue, DefValueDec, RW, DataType, Unit1, MinDec, MaxDec, MinHex, MaxHex, vis, bReadOnly ,ColorText, ParamSet, BackColorRGB, ForeColorRGB));
        }
        public void AddCiaObjectEmpty()
        {
            _ObjList.Add(new CiaDs402());
        }
        private class Updater : ICommand
        {
            public bool CanExecute(object parameter)
            {
                return true;
            }

            public event EventHandler CanExecuteChanged;

            public void Execute(object parameter)
            {
            }
        }
        IList<CiaDs402> _ObjList;
        /// <summary>
        /// The setter replaces the list outright. After a null is assigned, Add, DeleteAllItems and
        /// GetElementAt throw.
        /// </summary>
        public IList<CiaDs402> ObjList
        {
            get
            {
                return _ObjList;
            }
            set
            {
                _ObjList = value;
            }
        }

        public void DeleteAllItems()
        {
            // The Count check skips calling Clear when the list is already empty.
            if(_ObjList.Count > 0)
                _ObjList.Clear();
        }

        ICommand mUpdater;
        /// <summary>
        /// ElementAt throws ArgumentOutOfRangeException for an index outside 0 to Count-1.
        /// </summary>
        public CiaDs402 GetElementAt(int index)
        {
            return _ObjList.ElementAt(index);
        }

        /// <summary>
        /// A value set here replaces the Updater. Setting null makes the getter create a new
        /// Updater on the next read.
        /// </summary>
        public ICommand UpdateCommand
        {
            get
            {
                if (mUpdater == null)
                    mUpdater = new Updater();
                return mUpdater;
            }
            set
            {
                mUpdater = value;
            }
        }
    }
}
