namespace DalnoRel {
    /// <summary>
    /// App
    /// </summary>
    public partial class App : System.Windows.Application {
        static App() {
            StartupSetup.Initialize();
            RuntimeSetup.Initialize();
        }

        public App() {
            InitializeComponent();
        }
    }
}
