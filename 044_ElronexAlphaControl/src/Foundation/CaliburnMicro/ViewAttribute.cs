/*
 * Marks a class with view information; a class may carry several, and derived classes do not
 * inherit them.
 */
using System;
using System.Windows;
using Caliburn.Micro;

namespace Elronex.AlphaControl.Foundation.CaliburnMicro
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public class ViewAttribute : Attribute
    {
        public object Context { get; set; }

        public Type ViewType { get; set; }

        public Type BaseViewModelType { get; set; }
    }
}
