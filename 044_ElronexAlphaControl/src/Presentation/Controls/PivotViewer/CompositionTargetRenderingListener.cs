/*
 * Forwards WPF's per-frame CompositionTarget.Rendering as its own Rendering event, with the
 * listener as sender, between StartListening and StopListening. After WireParentLoadedUnloaded,
 * the parent's Unloaded event stops listening, and only another StartListening call resumes it.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Elronex.AlphaControl.Presentation.Controls.PivotViewer
{
    /// <summary>
    /// Raises Rendering once per frame (CompositionTarget.Rendering) while listening; listening
    /// stops while the element it is wired to is unloaded.
    /// </summary>
    public class CompositionTargetRenderingListener
    {
        private bool _isListening;

        public event EventHandler Rendering;

        public void StartListening()
        {
            // The flag keeps the handler from being attached twice, which would raise Rendering
            // twice per frame.
            if (_isListening) return;
            _isListening = true;
            CompositionTarget.Rendering += OnCompositionTargetRendering;
        }

        public void StopListening()
        {
            if (!_isListening) return;
            _isListening = false;
            CompositionTarget.Rendering -= OnCompositionTargetRendering;
        }

        public void WireParentLoadedUnloaded(FrameworkElement parent)
        {
            parent.Unloaded += (sender, args) => StopListening();
        }

        private void OnCompositionTargetRendering(object sender, EventArgs e)
        {
            var handler = Rendering;
            if (handler != null) handler(this, e);
        }
    }
}
