using System;
using System.ComponentModel;
using DevExpress.XtraEditors;

namespace VeldeBex.Windows.Forms.CompositeUI
{
    /// <summary>
    /// A presenter that drives a user control (<see cref="UI"/>): it wires the control's events,
    /// reads and writes its values and calls the business model. The caller hosts UI in a form
    /// or panel and disposes the UI and the presenter afterwards.
    /// </summary>
    public class PresenterBase : IDisposable, INotifyPropertyChanged, IUIPresenter
    {
        private bool _disposed;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Tells bindings on the presenter that the property changed.</summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>The control the presenter drives.</summary>
        public XtraUserControl UI { get; set; }

        public void Dispose()
        {
            if (_disposed) return;
            _disposed = true;
            OnDispose();
            GC.SuppressFinalize(this);
        }

        /// <summary>Frees what the presenter holds; runs once, from Dispose.</summary>
        protected virtual void OnDispose()
        {
        }
    }
}
