/*
 * Code-behind for a WPF analysis panel that exposes a legend brush, three legend texts and four
 * show flags as dependency properties, so bindings and styles can drive them. A button click
 * becomes a bubbling routed BakeClick event that enclosing elements can handle. The constructor
 * forces invariant culture on the creating thread before loading the markup.
 */
using System.Drawing.Printing;
using System.Threading;

using System.Data.Common;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using LanriRen.AlnoviaControls;
using System.Windows.Controls.Primitives;
using Rhino.UI;
using LynxForRhinoCommon;
using LynxForRhinoCommon.Views;
using System.CodeDom;

namespace LynxForRhinoCommon.ControlesDeUsuario
{
    public partial class AlnoviaAnalisisPanel_T1 : UserControl
    {
        #region Declaracion de Dependency Properties

        /// <summary>
        /// Registered without metadata, so the default is null and no change callback runs. The CLR
        /// property below only wraps GetValue and SetValue.
        /// </summary>
        public static readonly DependencyProperty Alnovia_Legend_1_ColorProperty = DependencyProperty.Register(
        "Alnovia_Legend_1_Color",
        typeof(Brush),
        typeof(AlnoviaAnalisisPanel_T1));

        public Brush Alnovia_Legend_1_Color
        {
            // Bindings and styles set the value through the dependency property system directly,
            // not through this wrapper, so logic added to these accessors would not run for them.
            get { return (Brush)GetValue(Alnovia_Legend_1_ColorProperty); }
            set { SetValue(Alnovia_Legend_1_ColorProperty, value); }
        }


        /// <summary>
        /// Legend values are strings rather than numbers, so whoever sets them chooses the
        /// formatting. All three default to null.
        /// </summary>
        public static readonly DependencyProperty Alnovia_Legend_1_MinimumProperty = DependencyProperty.Register(
        "Alnovia_Legend_1_Minimum",
        typeof(string),
        typeof(AlnoviaAnalisisPanel_T1));

        public string Alnovia_Legend_1_Minimum
        {
            get { return (string)GetValue(Alnovia_Legend_1_MinimumProperty); }
            set { SetValue(Alnovia_Legend_1_MinimumProperty, value); }
        }

        public static readonly DependencyProperty Alnovia_Legend_1_MediumProperty = DependencyProperty.Register(
        "Alnovia_Legend_1_Medium",
        typeof(string),
        typeof(AlnoviaAnalisisPanel_T1));

        public string Alnovia_Legend_1_Medium
        {
            get { return (string)GetValue(Alnovia_Legend_1_MediumProperty); }
            set { SetValue(Alnovia_Legend_1_MediumProperty, value); }
        }

        public static readonly DependencyProperty Alnovia_Legend_1_MaximumProperty = DependencyProperty.Register(
        "Alnovia_Legend_1_Maximum",
        typeof(string),
        typeof(AlnoviaAnalisisPanel_T1));

        public string Alnovia_Legend_1_Maximum
        {
            get { return (string)GetValue(Alnovia_Legend_1_MaximumProperty); }
            set { SetValue(Alnovia_Legend_1_MaximumProperty, value); }
        }

        /// <summary>
        /// The four show flags are bools registered without metadata, so each starts as false until
        /// set or bound.
        /// </summary>
        public static readonly DependencyProperty Alnovia_Show_ObjectsProperty = DependencyProperty.Register(
        "Alnovia_Show_Objects",
        typeof(bool),
        typeof(AlnoviaAnalisisPanel_T1));

        public bool Alnovia_Show_Objects
        {
            get { return (bool)GetValue(Alnovia_Show_ObjectsProperty); }
            set { SetValue(Alnovia_Show_ObjectsProperty, value); }
        }

        public static readonly DependencyProperty Alnovia_Show_MeshFalseColorsProperty = DependencyProperty.Register(
        "Alnovia_Show_MeshFalseColors",
        typeof(bool),
        typeof(AlnoviaAnalisisPanel_T1));

        public bool Alnovia_Show_MeshFalseColors
        {
            get { return (bool)GetValue(Alnovia_Show_MeshFalseColorsProperty); }
            set { SetValue(Alnovia_Show_MeshFalseColorsProperty, value); }
        }

        public static readonly DependencyProperty Alnovia_Show_MeshWiresProperty = DependencyProperty.Register(
        "Alnovia_Show_MeshWires",
        typeof(bool),
        typeof(AlnoviaAnalisisPanel_T1));

        public bool Alnovia_Show_MeshWires
        {
            get { return (bool)GetValue(Alnovia_Show_MeshWiresProperty); }
            set { SetValue(Alnovia_Show_MeshWiresProperty, value); }
        }

        public static readonly DependencyProperty Alnovia_Show_AnalyzedPointsProperty = DependencyProperty.Register(
        "Alnovia_Show_AnalyzedPoints",
        typeof(bool),
        typeof(AlnoviaAnalisisPanel_T1));

        public bool Alnovia_Show_AnalyzedPoints
        {
            get { return (bool)GetValue(Alnovia_Show_AnalyzedPointsProperty); }
            set { SetValue(Alnovia_Show_AnalyzedPointsProperty, value); }
        }

        #endregion

        #region Eventos de control de usuario

        //Creamos el evento
        public static readonly RoutedEvent BakeClickEvent = EventManager.RegisterRoutedEvent(
        "Alnovia_Bake_Click",
        RoutingStrategy.Bubble,
        typeof(RoutedEventHandler),
        typeof(AlnoviaAnalisisPanel_T1));

        //Provisión para que se agregue a la lista de eventos de UIElement
        public event RoutedEventHandler BakeClick
        {
            // Handlers are stored by the routed-event system under BakeClickEvent. Because the
            // strategy is Bubble, ancestors can also handle the event by registering for
            // BakeClickEvent on themselves.
            add { AddHandler(BakeClickEvent, value); }
            remove { RemoveHandler(BakeClickEvent, value); }
        }

        //Método para lanzar el evento
        void RaiseAlnovia_Bake_ClickEvent()
        {
            //Creamos eventos enrutados
            RoutedEventArgs newEventArgs = new RoutedEventArgs(BakeClickEvent);
            // Raised with this control as the source, the event travels from here up through the
            // parent elements until a handler marks it handled.
            RaiseEvent(newEventArgs);
        }

        //Método para capturar el evento y efectuar una acción
        private void Click_Button_Preview(object sender, RoutedEventArgs e)
        {
            // Each call raises exactly one BakeClick, with no check of the control's state first.
            RaiseAlnovia_Bake_ClickEvent();
        }
        #endregion

        /// <summary>
        /// Estructura del control de usuario
        /// </summary>
        public AlnoviaAnalisisPanel_T1()
        {
            // CurrentCulture applies to the whole calling thread, usually the UI thread, not just
            // this control. All later culture-dependent formatting and parsing there follows
            // invariant rules, so 1.5 formats as "1.5" and not "1,5".
            Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture; // Focing the program to user invariant culture
            InitializeComponent();
        }
    }
}
