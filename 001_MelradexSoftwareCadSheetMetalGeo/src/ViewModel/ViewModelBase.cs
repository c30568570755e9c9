using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Melradex.Software.Cad.SheetMetal.GeoViewer.ViewModel
{
    /// <summary>
    /// Base for View Model classes without a model: raises PropertyChanged for a named property.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the property of the given name.
        /// </summary>
        /// <param name="propertyName">The name of the changed property.</param>
        protected void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Base for View Model classes. This base provides the implementation of the
    /// INotifyPropertyChanged interface.
    /// </summary>
    /// <typeparam name="TModel">
    /// The type of the model object that is being wrapped in the <see cref="IViewModel{TModel}"/>
    /// implementation.
    /// </typeparam>
    public abstract class ViewModelBase<TModel> : ViewModelBase, IViewModel<TModel> where TModel : class
    {

        TModel model;

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewModelBase&lt;TModel&gt;"/> class.
        /// </summary>
        /// <param name="model">The model object that is wrapped in the ViewModel.</param>
        public ViewModelBase(TModel model)
        {
            this.Model = model;
        }

        /// <summary>
        /// Gets or sets the model object that is wrapped in the view model.
        /// </summary>
        public TModel Model
        {
            get { return this.model; }
            set
            {
                if (this.Model != value)
                {
                    var properties = this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
                    // The old values are read before the model is swapped below; with no model yet
                    // they count as null.
                    var oldPropertyValues = properties.Select(p => this.model == null ? null : p.GetValue(this, null)).ToList();
                    var oldValueEnumerator = oldPropertyValues.GetEnumerator();
                    this.model = value;
                    foreach (var item in properties)
                    {
                        oldValueEnumerator.MoveNext();
                        var oldVal = oldValueEnumerator.Current;
                        var newVal = item.GetValue(this, null);
                        if ((oldVal == null && newVal != null) ||
                            (oldVal != null && newVal == null) ||
                            (oldVal != null && !oldVal.Equals(newVal)))
                        {
                            this.OnPropertyChanged(item.Name);
                        }
                    }
                }
            }
        }
    }
}
