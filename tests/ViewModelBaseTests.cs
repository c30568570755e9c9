/*
 * Checks that assigning a new model raises PropertyChanged for Model and for each derived property
 * whose value differs.
 */
namespace Melradex.Tests
{
    using System.Collections.Generic;
    using System.Linq;
    using Melradex.Software.Cad.SheetMetal.GeoViewer.ViewModel;
    using Xunit;

    public class ViewModelBaseTests
    {
        [Fact]
        public void ReplacingTheModelNotifiesEachPropertyWhoseValueChanged()
        {
            var viewModel = new NamedViewModel(new Named { Name = "A" });
            var changed = new List<string>();
            viewModel.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            viewModel.Model = new Named { Name = "B" };

            // Sorting ignores raise order; Remark stays null under both models, so it is expected
            // absent.
            Assert.Equal(new[] { "Model", "Name" }, changed.OrderBy(name => name));
        }

        public class Named
        {
            public string Name { get; set; }
        }

        public class NamedViewModel : ViewModelBase<Named>
        {
            public NamedViewModel(Named model) : base(model)
            {
            }

            /// <summary>
            /// Reads through Model, so replacing the model changes it from "A" to "B".
            /// </summary>
            public string Name => this.Model.Name;

            // Null under every model.
            public string Remark => null;
        }
    }
}
