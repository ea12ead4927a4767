using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace LanriRen.AlnoviaCharts
{
    /// <summary>
    /// Interaction logic for AlnoviaChart_HorizontalBar.xaml
    /// </summary>
    public partial class AlnoviaChart_HorizontalBar : UserControl
    {
        /// <summary>
        /// Handlers are attached on Loaded, so no selection or double-click events are raised
        /// before the control is loaded.
        /// </summary>
        public AlnoviaChart_HorizontalBar()
        {
            InitializeComponent();
            Loaded += AlnoviaChart_Loaded;
        }

        /// <summary>
        /// If Loaded fires again, the handlers are detached first, so each event is raised once.
        /// </summary>
        private void AlnoviaChart_Loaded(object sender, RoutedEventArgs e)
        {
            listView.SelectionChanged -= ListView_View_SelectionChanged;
            listView.SelectionChanged += ListView_View_SelectionChanged;
            listView.MouseDoubleClick -= ListView_View_MouseDoubleClick;
            listView.MouseDoubleClick += ListView_View_MouseDoubleClick; ;
        }

        #region PROPERTIES

        public static DependencyProperty Alnovia_TotalProperty =
            DependencyProperty.Register("Alnovia_Total", typeof(string), typeof(AlnoviaChart_HorizontalBar));
        public string Alnovia_Total
        {
            get { return (string)GetValue(Alnovia_TotalProperty); }
            set { SetValue(Alnovia_TotalProperty, value); }
        }

        public static DependencyProperty Alnovia_SelectedItemProperty =
            DependencyProperty.Register("Alnovia_SelectedItem", typeof(AlnoviaBar_Horizontal), typeof(AlnoviaChart_HorizontalBar));

        public AlnoviaBar_Horizontal Alnovia_SelectedItem
        {
            get { return (AlnoviaBar_Horizontal)GetValue(Alnovia_SelectedItemProperty); }
            set { SetValue(Alnovia_SelectedItemProperty, value); }
        }

        public static DependencyProperty Alnovia_ItemsSourceProperty =
            DependencyProperty.Register("Alnovia_ItemsSource", typeof(IEnumerable), typeof(AlnoviaChart_HorizontalBar));

        public IEnumerable Alnovia_ItemsSource
        {
            get { return (IEnumerable)GetValue(Alnovia_ItemsSourceProperty); }
            set { SetValue(Alnovia_ItemsSourceProperty, value); }
        }

        #endregion PROPERTIES

        #region Events

        // Create a custom routed event by first registering a RoutedEventID
        // This event uses the bubbling routing strategy
        public static RoutedEvent Alnovia_SelectedEvent = EventManager.RegisterRoutedEvent(
            "Alnovia_Selected", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AlnoviaChart_HorizontalBar));

        // Provide CLR accessors for the event
        public event RoutedEventHandler Alnovia_Selected
        {
            add { AddHandler(Alnovia_SelectedEvent, value); }
            remove { RemoveHandler(Alnovia_SelectedEvent, value); }
        }

        public static RoutedEvent Alnovia_MouseDoubleClickEvent = EventManager.RegisterRoutedEvent(
            "Alnovia_MouseDoubleClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AlnoviaChart_HorizontalBar));

        // Provide CLR accessors for the event
        public event RoutedEventHandler Alnovia_MouseDoubleClick
        {
            add { AddHandler(Alnovia_MouseDoubleClickEvent, value); }
            remove { RemoveHandler(Alnovia_MouseDoubleClickEvent, value); }
        }

        // This method raises the Alnovia_Selected event
        void RaiseAlnovia_SelectedEvent()
        {
            // to run Alnovia_Selected event
            RoutedEventArgs newEventArgs = new RoutedEventArgs(Alnovia_SelectedEvent);

            // Raise the event, which will bubble up through the element tree.
            RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// The cast throws unless the items are AlnoviaBar_Horizontal; when the selection is
        /// cleared, SelectedItem becomes null.
        /// </summary>
        private void ListView_View_SelectionChanged(object sender, RoutedEventArgs e)
        {
            Alnovia_SelectedItem = (AlnoviaBar_Horizontal)listView.SelectedItem;

            // Raised after Alnovia_SelectedItem is updated, so handlers read the new selection.
            RaiseAlnovia_SelectedEvent();
        }

        void RaiseAlnovia_MouseDoubleClickEvent()
        {
            // to run Alnovia_MouseDoubleClick event
            RoutedEventArgs newEventArgs = new RoutedEventArgs(Alnovia_MouseDoubleClickEvent);
            RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// Raised for any double click in the list, including empty space, and carries no
        /// information about which item was clicked.
        /// </summary>
        private void ListView_View_MouseDoubleClick(object sender, RoutedEventArgs e)
        {
            RaiseAlnovia_MouseDoubleClickEvent();
        }

        #endregion Events
    }
}
