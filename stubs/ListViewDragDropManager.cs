// Stand-in for ListViewDragDropManager<T> of the WPF.JoshSmith.ServiceProviders.UI library, which no
// package registry here serves. Written from its one caller: the user drags a row of a ListView to
// another place, and the item moves there in the view's ObservableCollection<T>.
namespace WPF.JoshSmith.ServiceProviders.UI
{
    using System;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Lets the rows of a ListView bound to an ObservableCollection be reordered by drag and drop.
    /// </summary>
    public class ListViewDragDropManager<T> where T : class
    {
        private readonly ListView listView;
        private Point? dragStart;
        private int dragIndex = -1;

        public ListViewDragDropManager(ListView listView)
        {
            this.listView = listView;
            listView.AllowDrop = true;
            listView.PreviewMouseLeftButtonDown += this.OnPreviewMouseLeftButtonDown;
            listView.PreviewMouseMove += this.OnPreviewMouseMove;
            listView.DragOver += this.OnDragOver;
            listView.Drop += this.OnDrop;
        }

        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.dragIndex = this.IndexUnder(e.GetPosition);
            this.dragStart = this.dragIndex < 0 ? (Point?)null : e.GetPosition(this.listView);
        }

        private void OnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (this.dragStart == null || e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            // A drag starts only once the mouse has moved the system's minimum drag distance.
            Vector moved = e.GetPosition(this.listView) - this.dragStart.Value;
            if (Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance &&
                Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance)
            {
                return;
            }

            this.dragStart = null;
            var item = this.listView.Items[this.dragIndex] as T;
            if (item != null)
            {
                DragDrop.DoDragDrop(this.listView, item, DragDropEffects.Move);
            }
        }

        private void OnDragOver(object sender, DragEventArgs e)
        {
            e.Effects = e.Data.GetDataPresent(typeof(T)) ? DragDropEffects.Move : DragDropEffects.None;
            e.Handled = true;
        }

        private void OnDrop(object sender, DragEventArgs e)
        {
            var items = this.listView.ItemsSource as ObservableCollection<T>;
            int oldIndex = items == null ? -1 : items.IndexOf(e.Data.GetData(typeof(T)) as T);
            if (oldIndex < 0)
            {
                return;
            }

            // A drop below the last row moves the item to the end.
            int newIndex = this.IndexUnder(e.GetPosition);
            if (newIndex < 0)
            {
                newIndex = items.Count - 1;
            }

            if (newIndex != oldIndex)
            {
                items.Move(oldIndex, newIndex);
            }

            e.Handled = true;
        }

        /// <summary>
        /// Returns the index of the row under the mouse, or -1 when there is none.
        /// </summary>
        private int IndexUnder(Func<IInputElement, Point> getPosition)
        {
            for (int i = 0; i < this.listView.Items.Count; i++)
            {
                var row = this.listView.ItemContainerGenerator.ContainerFromIndex(i) as ListViewItem;
                if (row == null)
                {
                    continue;
                }

                Point position = getPosition(row);
                if (position.X >= 0 && position.Y >= 0 && position.X < row.ActualWidth && position.Y < row.ActualHeight)
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
