namespace Melradex.Software.Cad.SheetMetal.GeoViewer.ViewModel
{
    /// <summary>
    /// A view model that wraps a model object.
    /// </summary>
    /// <typeparam name="TModel">The type of the wrapped model object.</typeparam>
    public interface IViewModel<TModel> where TModel : class
    {
        /// <summary>
        /// Gets or sets the model object that is wrapped in the view model.
        /// </summary>
        TModel Model { get; set; }
    }
}
