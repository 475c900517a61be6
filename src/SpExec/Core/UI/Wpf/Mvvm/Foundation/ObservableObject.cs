using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Zentevik.GALNENIA.SpeechExec.Core.Extensions;

namespace SpExec.Core.UI.Wpf.Mvvm.Foundation
{
    /// <summary>
    /// Base of the view models that notify their property changes.
    /// </summary>
    public abstract class ObservableObject : INotifyPropertyChanged
    {
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Creates the event args for the property the expression names.
        /// </summary>
        /// <typeparam name="T">The type that declares the property.</typeparam>
        /// <param name="propertyExpression">Expression referencing the property, e.g. <c>o => o.Text</c>.</param>
        protected static PropertyChangedEventArgs CreateArgs<T>(
            Expression<Func<T, object>> propertyExpression)
        {
            return new PropertyChangedEventArgs(propertyExpression.GetPropertyName());
        }

        /// <summary>
        /// Raises <see cref="PropertyChanged"/> with this object as sender.
        /// </summary>
        /// <param name="args">The args of the changed property.</param>
        protected void RaisePropertyChanged(
            PropertyChangedEventArgs args)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }
    }
}
