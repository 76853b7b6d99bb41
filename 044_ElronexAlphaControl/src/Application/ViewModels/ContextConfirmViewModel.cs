/*
 * Holds the text and two callbacks of a yes/no confirmation. Yes and No run the matching callback,
 * and Dispose drops both callbacks before passing on to the base class.
 */
using System;

namespace Elronex.AlphaControl.Application.ViewModels
{
    public class ContextConfirmViewModel : ViewModelBase
    {
        public string Header { get; set; }
        public string Message { get; set; }
        public Action YesAction { get; set; }
        public Action NoAction { get; set; }
        
        /// <summary>
        /// Does nothing when YesAction is null; No behaves the same way for NoAction.
        /// </summary>
        public void Yes()
        {
            if(YesAction != null)
                YesAction();
        }

        public void No()
        {
            if(NoAction != null)
                NoAction();
        }

        public override void Dispose(bool disposing, bool disposed)
        {
            //We want the action...
            YesAction = null;
            //in there...
            NoAction = null;
            //so it gets GCd
            base.Dispose(disposing, disposed);
        }
    }
}
