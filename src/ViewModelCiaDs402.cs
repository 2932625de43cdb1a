/*
 * Holds the rows of a CiA DS402 object list for binding, with helpers to add, clear and fetch rows
 * and a command property. Each row is a CiaDs402 built from string fields plus visibility,
 * read-only and text-colour settings.
 */
using System;
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Media3D;
using System.Windows.Media.TextFormatting;
using System.Windows.Media.Effects;
using System.Collections.Generic;
using System.Linq;

namespace SelsaVan
{
    class ViewModelCiaDs402
    {
        private IList<CiaDs402> _ObjList;
        private System.Windows.Input.ICommand mUpdater;


        public ViewModelCiaDs402()
        {
            _ObjList = new List<CiaDs402>();

        }

        public IList<CiaDs402> ObjList
        {
            get
            {
                return _ObjList;
            }
            // Swaps in any list without notification; later adds and clears act on the new list.
            set
            {
                _ObjList = value;
            }
        }

        public void AddCiaObject(string ObjecIndex,
                                 string SubIndex,
                                 string Name,
                                 string ValDec,
                                 string ValHex,
                                 string DefValue,
                                 string DefValueDec,
                                 string RW,
                                 string DataType,
                                 string Unit1,
                                 string MinDec,
                                 string MaxDec,
                                 string MinHex,
                                 string MaxHex,
                                 Visibility vis,
                                 bool bReadOnly,
                                 Brush ColorText,
                                 string ParamSet)
        {
            // Passes all eighteen arguments to the CiaDs402 constructor in the same order, so
            // callers must keep that order.
            _ObjList.Add(new CiaDs402(ObjecIndex,
                            SubIndex,
                            Name,
                            ValDec,
                            ValHex,
                            DefValue,
                            DefValueDec,
                            RW,
                            DataType,
                            Unit1,
                            MinDec,
                            MaxDec,
                            MinHex,
                            MaxHex,
                            vis,
                            bReadOnly,
                            ColorText,
                            ParamSet));
        }

        public void AddCiaObjectEmpty()
        {
            // Adds a row built by the parameterless constructor.
            _ObjList.Add(new CiaDs402());
        }

        public void DeleteAllItems()
        {
            // Clearing is skipped for an empty list; either way the list ends empty.
            if (_ObjList.Count > 0)
                _ObjList.Clear();
        }

        public CiaDs402 GetElementAt(int index)
        {
            // LINQ ElementAt throws ArgumentOutOfRangeException for an index outside 0 to Count -
            // 1.
            return _ObjList.ElementAt(index);
        }

        public System.Windows.Input.ICommand UpdateCommand
        {
            get
            {
                // Created lazily on first read and reused afterwards, unless the setter replaces
                // it.
                if (mUpdater == null)
                    mUpdater = new Updater();
                return mUpdater;
            }
            set
            {
                mUpdater = value;
            }
        }

        private class Updater : System.Windows.Input.ICommand
        {
            /// <summary>
            /// Reports the command as executable for any parameter, including null.
            /// </summary>
            public bool CanExecute(object parameter)
            {
                return true;
            }

            public event EventHandler CanExecuteChanged;

            public void Execute(object parameter)
            {
            }
        }

    }
    
}
