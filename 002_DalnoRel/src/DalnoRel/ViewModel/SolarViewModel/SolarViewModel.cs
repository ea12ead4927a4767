/*
 * View model for a WPF solar diagram panel. It exposes three kinds of members: appearance
 * settings, sun position inputs and layer flags as change-notifying properties, plus ICommand
 * properties that each wrap a private method in a new RelayCommand. Appearance values live in an
 * Apariencia instance and move to and from text files through ContractSerializer. Outcomes are
 * reported as lines on the active AlnoviaConsoleCommandWPF console. Setters for latitude, month,
 * day, hour and minute redraw the diagram and sun path canvases held by SolarPanelWindow. Burn
 * commands add or move shapes onto baked canvases, which this class empties only through its clear
 * commands. A four-slot counter cycles the shadow mask through start time, start date, end time
 * and end date, and each redraw of the mask layer stores the current inputs into the selected
 * slot.
 */
using LanriRen.AlnoviaConsoles.AlnoviaConsoleCommandWPF;
using DalnoRel.Model.Usuario;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DalnoRel.ViewModel;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;
using GalneRa.Constants;
using ConsoleAppearance = LanriRen.AlnoviaConsoles.AlnoviaConsoleCommandWPF.Appearance;

namespace DalnoRel.ViewModel.SolarViewModel
{
    /// <summary>
    /// Implements INotifyPropertyChanged by hand. The bound *_MV properties keep no values of their
    /// own. Each one forwards to one of the four model objects created in the constructor and
    /// raises its notification only when the stored value actually changes.
    /// </summary>
    internal class SolarViewModel : INotifyPropertyChanged
    {
        #region "Miembros"

        /// <summary>
        /// Backing delegate for the explicitly implemented PropertyChanged event. It stays null
        /// until the first handler subscribes.
        /// </summary>
        private PropertyChangedEventHandler propiedadCambiadaHandler;
        /// <summary>
        /// Holds the values read by the sun path drawing. The forwarding properties reach members
        /// whose names differ from their own: Mes_MV reads ShadingMinSteps, Dia_MV reads
        /// ShadingMaxSteps, Hora_MV reads SolarNoonHour and Minuto_MV reads DayOfYear.
        /// </summary>
        private SolarCalculator coordenadaSolar_MV;
        /// <summary>
        /// Backs the two layer visibility flags and the three angle values. The setters of those
        /// properties decide which layer, if any, gets redrawn.
        /// </summary>
        private SunAngleMapper capaVisibilidad_MV;
        

        #region "Apariencia"

        /// <summary>
        /// Appearance model that every appearance property reads and writes. Replacing it through
        /// the Appearance setter raises no notification for any of those properties.
        /// </summary>
        private Apariencia apariencia;
        /// <summary>
        /// Supplies the width and height behind Ancho_MV and Alto_MV. GuardarImagen builds its own
        /// exporter for each export instead of using this instance.
        /// </summary>
        private ElementImageExporter area_MV;

        #endregion

        #region "Solar - Miscelánea"

        /// <summary>
        /// Clone of the last imported bitmap, used by ImprimirImagen as the source of the printed
        /// background image. It stays null until an import succeeds; while it is null, the printed
        /// Image element simply has no source.
        /// </summary>
        private ImageSource ImagenCargada;

        #endregion

        #region "Solar - Interactivo"

        /// <summary>
        /// Stored endpoints of the shadow mask: a start and an end month/day pair, and a start and
        /// an end hour/minute pair. RefreshShadowMask overwrites one pair per call, chosen by
        /// Contador_Sugerencia. The Previous and Next commands copy a pair back into the input
        /// properties.
        /// </summary>
        private int Sugerencia_Mes_Inicial = 6;
        private int Sugerencia_Dia_Inicial = 21;
        private int Sugerencia_Mes_Final = 3;
        private int Sugerencia_Dia_Final = 21;
        private int Sugerencia_Hora_Inicio = 7;
        private int Sugerencia_Hora_Final = 18;
        private int Sugerencia_Minuto_Inicio = 0;
        private int Sugerencia_Minuto_Final = 0;

        /// <summary>
        /// Slot index from 0 to 3. Slot 0 is the start time, 1 the start date, 2 the end time and 3
        /// the end date. PreviousShadowMask and NextShadowMask wrap it around in both directions,
        /// so it never leaves that range.
        /// </summary>
        private int Contador_Sugerencia = 0;

        #endregion

        #endregion

        /// <summary>
        /// Creates the four model objects up front, so every forwarding property can dereference
        /// its field from the first binding. No layer is drawn and no saved appearance is loaded
        /// here; LoadSavedAppearance and RefreshAllLayers are separate public calls.
        /// </summary>
        public SolarViewModel()
        {
            apariencia = new Apariencia();
            coordenadaSolar_MV = new SolarCalculator();
            capaVisibilidad_MV = new SunAngleMapper();
            area_MV = new ElementImageExporter();
        }

        #region "Propiedades"

        /// <summary>
        /// The explicit add and remove accessors keep subscribers in propiedadCambiadaHandler.
        /// PropiedadCambiada invokes that delegate.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { propiedadCambiadaHandler += value; }
            remove { propiedadCambiadaHandler -= value; }
        }

        private void PropiedadCambiada(string propertyName)
        {
            // With no subscribers, the null-conditional invoke does nothing and throws nothing.
            propiedadCambiadaHandler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raw access to the model objects. Assigning any of these four replaces the object behind
        /// many *_MV properties without raising PropertyChanged for them. Assigning null makes
        /// those properties throw on their next access.
        /// </summary>
        public SolarCalculator SunPosition
        {
            get { return coordenadaSolar_MV; }
            set { coordenadaSolar_MV = value; }
        }
        public SunAngleMapper ShadowDisplay
        {
            get { return capaVisibilidad_MV; }
            set { capaVisibilidad_MV = value; }
        }
        public Apariencia Appearance
        {
            get { return apariencia; }
            set { apariencia = value; }
        }
        public ElementImageExporter ImageExport
        {
            get { return area_MV; }
            set { area_MV = value; }
        }

        #region "Miembros Apariencia"

        /// <summary>
        /// All appearance properties follow one pattern: compare with the stored value, write only
        /// when it differs, then raise PropertyChanged under the property's own name. Assigning an
        /// equal value therefore raises nothing. This means AplicarValoresApariencia and
        /// ResetearApariencia notify only for values that really change.
        /// </summary>
        public System.Windows.Media.Color FondoColor_MV
        {
            get { return apariencia.FondoColor; }
            set
            {
                if (apariencia.FondoColor != value)
                {
                    apariencia.FondoColor = value;
                    PropiedadCambiada("FondoColor_MV");
                }
            }
        }
        /// <summary>
        /// Kept as free text in Apariencia; nothing here validates it.
        /// </summary>
        public string FondoColor_Type_MV
        {
            get { return apariencia.FondoColorType; }
            set
            {
                if (apariencia.FondoColorType != value)
                {
                    apariencia.FondoColorType = value;
                    PropiedadCambiada("FondoColor_Type_MV");
                }
            }
        }
        /// <summary>
        /// Maps to Apariencia.Title. It is not copied by AparienciaActual, AplicarValoresApariencia
        /// or ResetearApariencia, so saving, loading and resetting an appearance all leave the
        /// label text as it is.
        /// </summary>
        public string EtiquetaTexto_MV
        {
            get { return apariencia.Title; }
            set
            {
                if (apariencia.Title != value)
                {
                    apariencia.Title = value;
                    PropiedadCambiada("EtiquetaTexto_MV");
                }
            }
        }
        /// <summary>
        /// The double comparison is exact, so any difference in the value, however small, writes
        /// the value and raises a notification.
        /// </summary>
        public double EtiquetaTamaño_MV
        {
            get { return apariencia.EtiquetaTamaño; }
            set
            {
                if (apariencia.EtiquetaTamaño != value)
                {
                    apariencia.EtiquetaTamaño = value;
                    PropiedadCambiada("EtiquetaTamaño_MV");
                }
            }
        }
        public System.Windows.Media.Color EtiquetaColor_MV
        {
            get { return apariencia.EtiquetaColor; }
            set
            {
                if (apariencia.EtiquetaColor != value)
                {
                    apariencia.EtiquetaColor = value;
                    PropiedadCambiada("EtiquetaColor_MV");
                }
            }
        }
        public double AnguloTamaño_MV
        {
            get { return apariencia.AnguloTamaño; }
            set
            {
                if (apariencia.AnguloTamaño != value)
                {
                    apariencia.AnguloTamaño = value;
                    PropiedadCambiada("AnguloTamaño_MV");
                }
            }
        }
        public System.Windows.Media.Color AnguloColor_MV
        {
            get { return apariencia.AnguloColor; }
            set
            {
                if (apariencia.AnguloColor != value)
                {
                    apariencia.AnguloColor = value;
                    PropiedadCambiada("AnguloColor_MV");
                }
            }
        }
        public double LeyendaEscala_MV
        {
            get { return apariencia.LeyendaEscala; }
            set
            {
                if (apariencia.LeyendaEscala != value)
                {
                    apariencia.LeyendaEscala = value;
                    PropiedadCambiada("LeyendaEscala_MV");
                }
            }
        }
        public System.Windows.Media.Color LeyendaColor_MV
        {
            get { return apariencia.LeyendaColor; }
            set
            {
                if (apariencia.LeyendaColor != value)
                {
                    apariencia.LeyendaColor = value;
                    PropiedadCambiada("LeyendaColor_MV");
                }
            }
        }
        /// <summary>
        /// The six sun path colours starting here are followed by RefreshAllLayers in their colour
        /// commands. Setting them directly through the property only raises PropertyChanged and
        /// redraws nothing.
        /// </summary>
        public System.Windows.Media.Color TrayectoriaSolar_Junio_Color_MV
        {
            get { return apariencia.TrayectoriaSolar_Junio_Color; }
            set
            {
                if (apariencia.TrayectoriaSolar_Junio_Color != value)
                {
                    apariencia.TrayectoriaSolar_Junio_Color = value;
                    PropiedadCambiada("TrayectoriaSolar_Junio_Color_MV");
                }
            }
        }
        public System.Windows.Media.Color TrayectoriaSolar_MarzoSeptiembre_Color_MV
        {
            get { return apariencia.TrayectoriaSolar_MarzoSeptiembre_Color; }
            set
            {
                if (apariencia.TrayectoriaSolar_MarzoSeptiembre_Color != value)
                {
                    apariencia.TrayectoriaSolar_MarzoSeptiembre_Color = value;
                    PropiedadCambiada("TrayectoriaSolar_MarzoSeptiembre_Color_MV");
                }
            }
        }
        public System.Windows.Media.Color TrayectoriaSolar_Diciembre_Color_MV
        {
            get { return apariencia.TrayectoriaSolar_Diciembre_Color; }
            set
            {
                if (apariencia.TrayectoriaSolar_Diciembre_Color != value)
                {
                    apariencia.TrayectoriaSolar_Diciembre_Color = value;
                    PropiedadCambiada("TrayectoriaSolar_Diciembre_Color_MV");
                }
            }
        }
        public System.Windows.Media.Color TrayectoriaSolar_Mes_Color_MV
        {
            get { return apariencia.TrayectoriaSolar_Mes_Color; }
            set
            {
                if (apariencia.TrayectoriaSolar_Mes_Color != value)
                {
                    apariencia.TrayectoriaSolar_Mes_Color = value;
                    PropiedadCambiada("TrayectoriaSolar_Mes_Color_MV");
                }
            }
        }
        public System.Windows.Media.Color TrayectoriaSolar_Hora_Color_MV
        {
            get { return apariencia.TrayectoriaSolar_Hora_Color; }
            set
            {
                if (apariencia.TrayectoriaSolar_Hora_Color != value)
                {
                    apariencia.TrayectoriaSolar_Hora_Color = value;
                    PropiedadCambiada("TrayectoriaSolar_Hora_Color_MV");
                }
            }
        }
        public System.Windows.Media.Color TrayectoriaSolar_Interactiva_Color_MV
        {
            get { return apariencia.TrayectoriaSolar_Interactiva_Color; }
            set
            {
                if (apariencia.TrayectoriaSolar_Interactiva_Color != value)
                {
                    apariencia.TrayectoriaSolar_Interactiva_Color = value;
                    PropiedadCambiada("TrayectoriaSolar_Interactiva_Color_MV");
                }
            }
        }
        public System.Windows.Media.Color Patrones_Fill_Color_MV
        {
            get { return apariencia.Patrones_Fill_Color; }
            set
            {
                if (apariencia.Patrones_Fill_Color != value)
                {
                    apariencia.Patrones_Fill_Color = value;
                    PropiedadCambiada("Patrones_Fill_Color_MV");
                }
            }
        }
        public System.Windows.Media.Color Patrones_Stroke_Color_MV
        {
            get { return apariencia.Patrones_Stroke_Color; }
            set
            {
                if (apariencia.Patrones_Stroke_Color != value)
                {
                    apariencia.Patrones_Stroke_Color = value;
                    PropiedadCambiada("Patrones_Stroke_Color_MV");
                }
            }
        }
        /// <summary>
        /// This property has no _MV suffix, and its notification name is exactly
        /// "PatternsWireframe". A rename must update both the string and every binding that uses
        /// it.
        /// </summary>
        public bool PatternsWireframe
        {
            get { return apariencia.Patrones_Wireframe; }
            set
            {
                if (apariencia.Patrones_Wireframe != value)
                {
                    apariencia.Patrones_Wireframe = value;
                    PropiedadCambiada("PatternsWireframe");
                }
            }
        }
        /// <summary>
        /// Written by the alpha colour command and carried through save, load and reset.
        /// QuemarAnguloAlpha draws its lines with the static Apariencia.acimuthStrokeColor instead.
        /// </summary>
        public System.Windows.Media.Color Solar_DSPC_AnguloInteractivoAlpha_Stroke_Color_MV
        {
            get { return apariencia.Solar_DSPC_AnguloInteractivoAlpha_Stroke_Color; }
            set
            {
                if (apariencia.Solar_DSPC_AnguloInteractivoAlpha_Stroke_Color != value)
                {
                    apariencia.Solar_DSPC_AnguloInteractivoAlpha_Stroke_Color = value;
                    PropiedadCambiada("Solar_DSPC_AnguloInteractivoAlpha_Stroke_Color_MV");
                }
            }
        }
        public System.Windows.Media.Color Solar_DSPC_AnguloInteractivoBeta_Stroke_Color_MV
        {
            get { return apariencia.Solar_DSPC_AnguloInteractivoBeta_Stroke_Color; }
            set
            {
                if (apariencia.Solar_DSPC_AnguloInteractivoBeta_Stroke_Color != value)
                {
                    apariencia.Solar_DSPC_AnguloInteractivoBeta_Stroke_Color = value;
                    PropiedadCambiada("Solar_DSPC_AnguloInteractivoBeta_Stroke_Color_MV");
                }
            }
        }

        #endregion

        #endregion

        #region "Metodos"

        #region "MetodosApariencia"

        /// <summary>
        /// Opens a WinForms ColorDialog preset to gray and converts the chosen System.Drawing.Color
        /// to a WPF Color channel by channel, alpha included. It returns null both when the user
        /// cancels and when anything throws. Callers cannot tell these two cases apart and simply
        /// leave their colour unchanged.
        /// </summary>
        private System.Windows.Media.Color? ColorSeleccionarColor()
        {
            try
            {
                System.Windows.Forms.ColorDialog colorDialog = new System.Windows.Forms.ColorDialog();
                colorDialog.Color = System.Drawing.Color.Gray;

                if (colorDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    System.Drawing.Color selectedColor = colorDialog.Color;

                    byte a = selectedColor.A;
                    byte r = selectedColor.R;
                    byte g = selectedColor.G;
                    byte b = selectedColor.B;

                    // Color here resolves to System.Windows.Media.Color through the using
                    // directive. System.Drawing is not imported, so its Color type is only reached
                    // by full name above.
                    return Color.FromArgb(a, r, g, b);
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Builds a fresh Apariencia from the current property values, field by field. Colours and
        /// numbers are value types and strings are immutable, so later edits to the live object do
        /// not change the snapshot. It returns null if any getter throws; both save methods turn
        /// that into their error path.
        /// </summary>
        private Apariencia AparienciaActual()
        {
            try
            {
                return new Apariencia
                {
                    FondoColor = this.FondoColor_MV,
                    FondoColorType = this.FondoColor_Type_MV,
                    TrayectoriaSolar_MarzoSeptiembre_Color = this.TrayectoriaSolar_MarzoSeptiembre_Color_MV,
                    TrayectoriaSolar_Junio_Color = this.TrayectoriaSolar_Junio_Color_MV,
                    TrayectoriaSolar_Diciembre_Color = this.TrayectoriaSolar_Diciembre_Color_MV,
                    TrayectoriaSolar_Mes_Color = this.TrayectoriaSolar_Mes_Color_MV,
                    TrayectoriaSolar_Hora_Color = this.TrayectoriaSolar_Hora_Color_MV,
                    TrayectoriaSolar_Interactiva_Color = this.TrayectoriaSolar_Interactiva_Color_MV,
                    Patrones_Fill_Color = this.Patrones_Fill_Color_MV,
                    Patrones_Stroke_Color = this.Patrones_Stroke_Color_MV,
                    Patrones_Wireframe = this.PatternsWireframe,
                    AnguloTamaño = this.AnguloTamaño_MV,
                    AnguloColor = this.AnguloColor_MV,
                    Solar_DSPC_AnguloInteractivoAlpha_Stroke_Color = this.Solar_DSPC_AnguloInteractivoAlpha_Stroke_Color_MV,
                    Solar_DSPC_AnguloInteractivoBeta_Stroke_Color = this.Solar_DSPC_AnguloInteractivoBeta_Stroke_Color_MV,
                    LeyendaEscala = this.LeyendaEscala_MV,
                    LeyendaColor = this.LeyendaColor_MV,
                    EtiquetaTamaño = this.EtiquetaTamaño_MV,
                    EtiquetaColor = this.EtiquetaColor_MV
                };
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Copies a loaded Apariencia into the live one through the property setters rather than
        /// replacing the field, so each value that differs raises its own PropertyChanged. It
        /// redraws nothing: CargarAparienciaLocal calls RefreshAllLayers afterwards,
        /// LoadSavedAppearance does not. A null argument throws NullReferenceException on the first
        /// assignment.
        /// </summary>
        private void AplicarValoresApariencia(Apariencia PS_Apariencia)
        {
            this.FondoColor_MV = PS_Apariencia.FondoColor;
            this.FondoColor_Type_MV = PS_Apariencia.FondoColorType;
            this.TrayectoriaSolar_MarzoSeptiembre_Color_MV = PS_Apariencia.TrayectoriaSolar_MarzoSeptiembre_Color;
            this.TrayectoriaSolar_Junio_Color_MV = PS_Apariencia.TrayectoriaSolar_Junio_Color;
            this.TrayectoriaSolar_Diciembre_Color_MV = PS_Apariencia.TrayectoriaSolar_Diciembre_Color;
            this.TrayectoriaSolar_Mes_Color_MV = PS_Apariencia.TrayectoriaSolar_Mes_Color;
            this.TrayectoriaSolar_Hora_Color_MV = PS_Apariencia.TrayectoriaSolar_Hora_Color;
            this.TrayectoriaSolar_Interactiva_Color_MV = PS_Apariencia.TrayectoriaSolar_Interactiva_Color;
            this.Patrones_Fill_Color_MV = PS_Apariencia.Patrones_Fill_Color;
            this.Patrones_Stroke_Color_MV = PS_Apariencia.Patrones_Stroke_Color;
            this.PatternsWireframe = PS_Apariencia.Patrones_Wireframe;
            this.AnguloTamaño_MV = PS_Apariencia.AnguloTamaño;
            this.AnguloColor_MV = PS_Apariencia.AnguloColor;
            this.Solar_DSPC_AnguloInteractivoAlpha_Stroke_Color_MV = PS_Apariencia.Solar_DSPC_AnguloInteractivoAlpha_Stroke_Color;
            this.Solar_DSPC_AnguloInteractivoBeta_Stroke_Color_MV = PS_Apariencia.Solar_DSPC_AnguloInteractivoBeta_Stroke_Color;
            this.LeyendaEscala_MV = PS_Apariencia.LeyendaEscala;
            this.LeyendaColor_MV = PS_Apariencia.LeyendaColor;
            this.EtiquetaTamaño_MV = PS_Apariencia.EtiquetaTamaño;
            this.EtiquetaColor_MV = PS_Apariencia.EtiquetaColor;
        }

        /// <summary>
        /// Reads the default appearance file and applies it. A null at any step (no path, no text,
        /// no deserialized object) ends the method silently and keeps the current appearance.
        /// Nothing here catches exceptions, so anything thrown while reading or deserializing
        /// reaches the caller. No console line is written and no layer is redrawn.
        /// </summary>
        public void LoadSavedAppearance()
        {
            string pathLocal = AppConfig.GetAppearanceFilePath();
            if (pathLocal != null)
            {
                string contenidoLocal = TextFiles.ReadText(pathLocal);
                if (contenidoLocal != null)
                {
                    // The direct cast throws InvalidCastException if the serializer returns an
                    // object of another type. A null result passes the cast and is caught by the
                    // check below.
                    Apariencia solarApariencia = (Apariencia)ContractSerializer.DeserializeFromText(contenidoLocal, typeof(Apariencia));
                    if (solarApariencia != null)
                    {
                        AplicarValoresApariencia(solarApariencia);
                    }
                }
            }
        }


        /// <summary>
        /// Saves the current appearance to the default path. Each failure point throws a bare
        /// Exception: a null snapshot, null serialized text, a null path, or WriteText returning
        /// false. One catch then writes a single error line. Only a true result from WriteText
        /// prints the success line.
        /// </summary>
        private void GuardarApariencia()
        {
            try
            {
                Apariencia solarPS_Apariencia = AparienciaActual();

                if (solarPS_Apariencia == null)
                {
                    throw new Exception();
                }

                string solarApariencia_String = ContractSerializer.SerializeToText(solarPS_Apariencia);

                if (solarApariencia_String == null)
                {
                    throw new Exception();
                }

                string pathLocal = AppConfig.GetAppearanceFilePath();
                if (pathLocal != null)
                {
                    if (TextFiles.WriteText(solarApariencia_String, pathLocal))
                    {
                        AlnoviaConsoleCommandWPF.ActiveConsole.WriteLineInOutput(CommandMessages.Translate(Translator.ETranslation.Apariencia_GuardadaSatisfactoriamente), ConsoleAppearance.Console_Text_Ok);
                    }
                    else
                    {
                        throw new Exception();
                    }
                }
                else
                {
                    throw new Exception();
                }
            }
            catch
            {
                AlnoviaConsoleCommandWPF.ActiveConsole.WriteLineInOutput(CommandMessages.Translate(Translator.ETranslation.Apariencia_ErrorGuardandoArchivo), ConsoleAppearance.Console_Text_Error);
            }
        }


        /// <summary>
        /// Each read of this property returns a new RelayCommand around GuardarApariencia, created
        /// without a can-execute delegate. Every command property in this class follows the same
        /// pattern, so two reads never give the same instance.
        /// </summary>
        public ICommand Comando_Solar_Apariencia_Guardar
        {
            get
            {
                return new RelayCommand(GuardarApariencia);
            }
        }

        /// <summary>
        /// Save-as flow. It snapshots and serializes the appearance as GuardarApariencia does,
        /// makes sure the appearances folder exists so the dialog can start there, then lets
        /// TextFiles.SaveTextAs ask for the target. A false result is reported as a cancel warning.
        /// Any exception, including one from folder creation, is reported as a failure.
        /// </summary>
        private void GuardarAparienciaComo()
        {
            try
            {
                Apariencia solarPS_Apariencia = AparienciaActual();

                if (solarPS_Apariencia == null)
                {
                    throw new Exception();
                }

                string solarApariencia_String = ContractSerializer.SerializeToText(solarPS_Apariencia);
                if (solarApariencia_String == null)
                {
                    throw new Exception();
                }

                string ST_RutaApariencias = AppConfig.AppearancesFolder;

                // Directory.CreateDirectory is reached only when the folder is missing, and it
                // also creates any missing parent folders.
                if (!Directory.Exists(ST_RutaApariencias))
                {
                    Directory.CreateDirectory(ST_RutaApariencias);
                }

                if (TextFiles.SaveTextAs(solarApariencia_String, out string PS_Nombre_Archivo, "Lynx4D | Save as",
                                         "Appearance|*.lynxui", ST_RutaApariencias))
                {
                    // The chosen path is recorded only after a successful save; cancelling leaves
                    // the last file path unchanged.
                    AppConfig.SetLastFilePath(PS_Nombre_Archivo);

                    AlnoviaConsoleCommandWPF.ActiveConsole.WriteLineInOutput(CommandMessages.TranslateWithState(Translator.ETranslation.lySaveFile, ECommandState.Success), ConsoleAppearance.Console_Text_Ok);
                }
                else
                {
                    AlnoviaConsoleCommandWPF.ActiveConsole.WriteLineInOutput(CommandMessages.TranslateWithState(Translator.ETranslation.lySaveFile, ECommandState.Cancel), ConsoleAppearance.Console_Text_Warning);
                }

            }
            catch
            {
                AlnoviaConsoleCommandWPF.ActiveConsole.WriteLineInOutput(CommandMessages.TranslateWithState(Translator.ETranslation.lySaveFile, ECommandState.Failure), ConsoleAppearance.Console_Text_Error);
            }
        }

        public ICommand Comando_Solar_Apariencia_GuardarComo
        {
            get
            {
                return new RelayCommand(GuardarAparienciaComo);
            }
        }

        /// <summary>
        /// Import flow: ensure the appearances folder exists, ask for a file, deserialize and apply
        /// it, then redraw both layers. A null text from OpenTextAs counts as a cancel and returns
        /// early with a warning. A null deserialization result is turned into an exception so that
        /// it is reported as a failure.
        /// </summary>
        private void CargarAparienciaLocal()
        {
            try
            {
                string ST_RutaApariencias = AppConfig.AppearancesFolder;

                if (!Directory.Exists(ST_RutaApariencias))
                {
                    Directory.CreateDirectory(ST_RutaApariencias);
                }


                string contenidoLeido = TextFiles.OpenTextAs(out string pathName,
                    CommandMessages.Translate(Translator.ETranslation.TituloVentana_AbrirArchivo), 
                    CommandMessages.Translate(Translator.ETranslation.Archivo_Extension_Lynx4D_Apariencia), 
                    ST_RutaApariencias);

                if (contenidoLeido == null)
                {
                    AlnoviaConsoleCommandWPF.ActiveConsole.WriteLineInOutput(CommandMessages.TranslateWithState(Translator.ETranslation.lyImportFile, ECommandState.Cancel),
               ConsoleAppearance.Console_Text_Warning);
                    return;
                }

                Apariencia solarApariencia = (Apariencia)ContractSerializer.DeserializeFromText(contenidoLeido, typeof(Apariencia));

                if (solarApariencia == null)
                {
                    throw new Exception();
                }

                AplicarValoresApariencia(solarApariencia);
                // AplicarValoresApariencia only updates properties, so the diagram and sun path
                // canvases are rebuilt here, as the sun path colour commands also do after a
                // change.
                RefreshAllLayers();

                AlnoviaConsoleCommandWPF.ActiveConsole.WriteLineInOutput(CommandMessages.TranslateWithState(Translator.ETranslation.lyImportFile, ECommandState.Success), ConsoleAppearance.Console_Text_Ok);
                // Runs after the success line is written. If this call threw, the catch would add
                // a failure line after the success line.
                AppConfig.SetLastFilePath(pathName);
            }
            catch
            {
                AlnoviaConsoleCommandWPF.ActiveConsole.WriteLineInOutput(CommandMessages.TranslateWithState(Translator.ETranslation.lyImportFile, ECommandState.Failure), ConsoleAppearance.Console_Text_Error);
            }
        }


        public ICommand Comando_Solar_Apariencia_Importar
        {
            get
            {
                return new RelayCommand(CargarAparienciaLocal);
            }
        }

        #endregion


        /// <summary>
        /// Every colour command has this shape: ask for a colour, assign it only when the dialog
        /// returned one, and swallow any exception. Cancelling leaves the property untouched and
        /// raises no notification.
        /// </summary>
        private void ActualizarColorFondo()
        {
            try
            {
                System.Windows.Media.Color? Color = ColorSeleccionarColor();
                if (Color.HasValue)
                {
                    this.FondoColor_MV = Color.Value;
                }
            }
            catch { }
        }

        public ICommand Apariencia_ActualizarColor_Fondo
        {
            get
            {
                return new RelayCommand(ActualizarColorFondo);
            }
        }

        private void ActualizarColorAngulo()
        {
            try
            {
                System.Windows.Media.Color? Color = ColorSeleccionarColor();
                if (Color.HasValue)
                {
                    this.AnguloColor_MV = Color.Value;
                }
            }
            catch { }
        }

        public ICommand Apariencia_ActualizarColor_Angulo
        {
            get
            {
                return new RelayCommand(ActualizarColorAngulo);
            }
        }

        private void ActualizarColorEtiqueta()
        {
            try
            {
                System.Windows.Media.Color? Color = ColorSeleccionarColor();
                if (Color.HasValue)
                {
                    this.EtiquetaColor_MV = Color.Value;
                }
            }
            catch { }
        }

        public ICommand Apariencia_ActualizarColor_Etiqueta
        {
            get
            {
                return new RelayCommand(ActualizarColorEtiqueta);
            }
        }

        private void ActualizarColorLeyenda()
        {
            try
            {
                System.Windows.Media.Color? Color = ColorSeleccionarColor();
                if (Color.HasValue)
                {
                    this.LeyendaColor_MV = Color.Value;
                }
            }
            catch { }
        }

        public ICommand Apariencia_ActualizarColor_Leyenda
        {
            get
            {
                return new RelayCommand(ActualizarColorLeyenda);
            }
        }

        /// <summary>
        /// The sun path colour commands also call RefreshAllLayers after assigning, so both layer
        /// canvases are rebuilt. The background, angle, label, legend, pattern and alpha/beta
        /// colour commands do not redraw anything.
        /// </summary>
        private void ActualizarColorTrayectoriaMarzoSeptiembre()
        {
            try
            {
                System.Windows.Media.Color? Color = ColorSeleccionarColor();
                if (Color.HasValue)
                {
                    this.TrayectoriaSolar_MarzoSeptiembre_Color_MV = Color.Value;
                    RefreshAllLayers();
                }
            }
            catch { }
        }

        public ICommand Apariencia_ActualizarColor_TrayectoriaSolarMarzoSeptiembre
        {
            get
            {
                return new RelayCommand(ActualizarColorTrayectoriaMarzoSeptiembre);
            }
        }

        private void ActualizarColorTrayectoriaJunio()
        {
            try
            {
                System.Windows.Media.Color? Color = ColorSeleccionarColor();
                if (Color.HasValue)
                {
                    this.TrayectoriaSolar_Junio_Color_MV = Color.Value;
                    RefreshAllLayers();
                }
            }
            catch { }
        }

        public ICommand Apariencia_ActualizarColor_TrayectoriaSolarJunio
        {
            get
            {
                return new RelayCommand(ActualizarColorTrayectoriaJunio);
            }
        }

        private void ActualizarColorTrayectoriaDiciembre()
        {
            try
            {
                System.Windows.Media.Color? Color = ColorSeleccionarColor();
                if (Color.HasValue)
                {
                    this.TrayectoriaSolar_Diciembre_Color_MV = Color.Value;
                    RefreshAllLayers();
                }
            }
            catch { }
        }

        public ICommand Apariencia_ActualizarColor_TrayectoriaSolarDiciembre
        {
            get
            {
                return new RelayCommand(ActualizarColorTrayectoriaDiciembre);
            }
        }

        private void ActualizarColorTrayectoriaMes()
        {
            try
            {
                System.Windows.Media.Color? Color = ColorSeleccionarColor();
                if (Color.HasValue)
                {
                    this.TrayectoriaSolar_Mes_Color_MV = Color.Value;
                    RefreshAllLayers();
                }
            }
            catch { }
        }

        public ICommand Apariencia_ActualizarColor_TrayectoriaSolarMes
        {
            get
            {
                return new RelayCommand(ActualizarColorTrayectoriaMes);
            }
        }

        private void ActualizarColorTrayectoriaHora()
        {
            try
            {
                System.Windows.Media.Color? Color = ColorSeleccionarColor();
                if (Color.HasValue)
                {
                    this.TrayectoriaSolar_Hora_Color_MV = Color.Value;
                    RefreshAllLayers();
                }
            }
            catch { }
        }

        public ICommand Apariencia_ActualizarColor_TrayectoriaSolarHora
        {
            get
            {
                return new RelayCommand(ActualizarColorTrayectoriaHora);
            }
        }

        private void ActualizarColorTrayectoriaInteractiva()
        {
            try
            {
                System.Windows.Media.Color? Color = ColorSeleccionarColor();
                if (Color.HasValue)
                {
                    this.TrayectoriaSolar_Interactiva_Color_MV = Color.Value;
                    RefreshAllLayers();
                }
            }
            catch { }
        }

        public ICommand Apariencia_ActualizarColor_TrayectoriaSolarInteractiva
        {
            get
            {
                return new RelayCommand(ActualizarColorTrayectoriaInteractiva);
            }
        }

        private void ActualizarColorPatronesFill()
        {
            try
            {
                System.Windows.Media.Color? Color = ColorSeleccionarColor();
                if (Color.HasValue)
                {
                    this.Patrones_Fill_Color_MV = Color.Value;
                }
            }
            catch { }
        }

        public ICommand Apariencia_ActualizarColor_PatronesFill
        {
            get
            {
                return new RelayCommand(ActualizarColorPatronesFill);
            }
        }

        private void ActualizarColorPatronesStroke()
        {
            try
            {
                System.Windows.Media.Color? Color = ColorSeleccionarColor();
                if (Color.HasValue)
                {
                    this.Patrones_Stroke_Color_MV = Color.Value;
                }
            }
            catch { }
        }

        public ICommand Apariencia_ActualizarColor_PatronesStroke
        {
            get
            {
                return new RelayCommand(ActualizarColorPatronesStroke);
            }
        }

        /// <summary>
        /// Updates only the instance alpha stroke colour; QuemarAnguloAlpha takes its line colour
        /// from a static member instead.
        /// </summary>
        private void ActualizarColorAnguloAlpha()
        {
            try
            {
                System.Windows.Media.Color? Color = ColorSeleccionarColor();
                if (Color.HasValue)
                {
                    this.Solar_DSPC_AnguloInteractivoAlpha_Stroke_Color_MV = Color.Value;
                }
            }
            catch { }
        }

        public ICommand Apariencia_ActualizarColor_Solar_DSPC_AnguloInteractivoAlpha
        {
            get
            {
                return new RelayCommand(ActualizarColorAnguloAlpha);
            }
        }

        private void ActualizarColorAnguloBeta()
        {
            try
            {
                System.Windows.Media.Color? Color = ColorSeleccionarColor();
                if (Color.HasValue)
                {
                    this.Solar_DSPC_AnguloInteractivoBeta_Stroke_Color_MV = Color.Value;
                }
            }
            catch { }
        }

        public ICommand Apariencia_ActualizarColor_Solar_DSPC_AnguloInteractivoBeta
        {
            get
            {
                return new RelayCommand(ActualizarColorAnguloBeta);
            }
        }

        /// <summary>
        /// Restores each appearance value from Apariencia's static defaults through the setters, so
        /// only values that differ raise notifications; the label text is not touched. After
        /// redrawing, it calls GuardarApariencia, which reports its own success or error and
        /// swallows its own failures. The reset success line is therefore written even when that
        /// save fails.
        /// </summary>
        private void ResetearApariencia()
        {
            try
            {
                this.FondoColor_MV = Apariencia.defaultBackgroundColor;
                this.FondoColor_Type_MV = Apariencia.defaultBackgroundType;
                this.TrayectoriaSolar_Junio_Color_MV = Apariencia.defaultSunPathJuneColor;
                this.TrayectoriaSolar_MarzoSeptiembre_Color_MV = Apariencia.defaultSunPathMarchSeptemberColor;
                this.TrayectoriaSolar_Diciembre_Color_MV = Apariencia.defaultSunPathDecemberColor;
                this.TrayectoriaSolar_Mes_Color_MV = Apariencia.defaultSunPathMonthColor;
                this.TrayectoriaSolar_Hora_Color_MV = Apariencia.defaultSunPathHourColor;
                this.TrayectoriaSolar_Interactiva_Color_MV = Apariencia.defaultInteractiveSunPathColor;
                this.Patrones_Fill_Color_MV = Apariencia.defaultShadowFillColor;
                this.Patrones_Stroke_Color_MV = Apariencia.defaultShadowStrokeColor;
                this.AnguloTamaño_MV = Apariencia.defaultAngleFontSize;
                this.AnguloColor_MV = Apariencia.defaultAngleColor;
                this.Solar_DSPC_AnguloInteractivoAlpha_Stroke_Color_MV = Apariencia.defaultAcimuthStrokeColor;
                this.Solar_DSPC_AnguloInteractivoBeta_Stroke_Color_MV = Apariencia.defaultAltitudeStrokeColor;
                this.LeyendaEscala_MV = Apariencia.defaultLegendScale;
                this.LeyendaColor_MV = Apariencia.defaultLegendColor;
                this.EtiquetaTamaño_MV = Apariencia.defaultTagFontSize;
                this.EtiquetaColor_MV = Apariencia.defaultTagColor;
                RefreshAllLayers();
                GuardarApariencia();
                AlnoviaConsoleCommandWPF.ActiveConsole.WriteLineInOutput(CommandMessages.TranslateWithState(Translator.ETranslation.lyReset, ECommandState.Success), ConsoleAppearance.Console_Text_Ok);
            }
            catch
            {
                AlnoviaConsoleCommandWPF.ActiveConsole.WriteLineInOutput(CommandMessages.TranslateWithState(Translator.ETranslation.lyReset, ECommandState.Failure), ConsoleAppearance.Console_Text_Error);
            }
        }

        public ICommand Apariencia_Resetear
        {
            get
            {
                return new RelayCommand(ResetearApariencia);
            }
        }


        #endregion

        #region "Miscelánea"

        /// <summary>
        /// Toggles the main window height. Any height other than 60 collapses the window to 60, and
        /// exactly 60 restores it to 400. Any exception, such as one caused by a missing main
        /// window, is ignored.
        /// </summary>
        private void ConfigurarModo0L()
        {
            try
            {
                if (Application.Current.MainWindow.Height != 60)
                {
                    Application.Current.MainWindow.Height = 60;
                }
                else
                {
                    Application.Current.MainWindow.Height = 400;
                }
            }
            catch { }
        }

        public ICommand ComandoMiscelanea_ConfiguracionModo0L_Configurar
        {
            get
            {
                return new RelayCommand(ConfigurarModo0L);
            }
        }

        /// <summary>
        /// Same height toggle with an extra test: when the width is exactly 100, the height becomes
        /// 400 even if it was not 60. The window is then docked to the bottom right of the primary
        /// screen, leaving a 55-unit gap below it.
        /// </summary>
        private void ConfigurarModo0R()
        {
            try
            {
                if (Application.Current.MainWindow.Width != 100 && Application.Current.MainWindow.Height != 60)
                {
                    Application.Current.MainWindow.Height = 60;
                }
                else
                {
                    Application.Current.MainWindow.Height = 400;
                }
                // Manual startup location only matters for the first time the window is shown. The
                // explicit Left and Top assignments below are what actually move the window.
                Application.Current.MainWindow.WindowStartupLocation = WindowStartupLocation.Manual;

                // Worked example on a 1920 by 1080 screen with width 820 and height 60: Left =
                // 1920 - 820 = 1100 and Top = 1080 - (60 + 55) = 965.
                Application.Current.MainWindow.Left = SystemParameters.PrimaryScreenWidth - Application.Current.MainWindow.Width;
                Application.Current.MainWindow.Top = SystemParameters.PrimaryScreenHeight - (Application.Current.MainWindow.Height + 55);
            }
            catch { }
        }

        public ICommand ComandoMiscelanea_ConfiguracionModo0R_Configurar
        {
            get
            {
                return new RelayCommand(ConfigurarModo0R);
            }
        }

        /// <summary>
        /// Looks up the two named grids and sets fixed column widths: 200 for column 0 of the main
        /// grid and 127 for column 2 of the 2D view grid. A missing name yields null, which fails
        /// at the ColumnDefinitions access; a non-Grid element fails the cast. Both exceptions are
        /// swallowed.
        /// </summary>
        private void ConfigurarModo1L()
        {
            try
            {
                Grid PrincipalGrid = (Grid)Application.Current.MainWindow.FindName("GrillaPrincipal");
                Grid Vista2dGrid = (Grid)Application.Current.MainWindow.FindName("GrillaVista2d");
                PrincipalGrid.ColumnDefinitions[0].Width = new GridLength(200);
                Vista2dGrid.ColumnDefinitions[2].Width = new GridLength(127);
            }
            catch { }
        }

        public ICommand ComandoMiscelanea_ConfiguracionModo1L_Configurar
        {
            get
            {
                return new RelayCommand(ConfigurarModo1L);
            }
        }

        /// <summary>
        /// Fixes the window at 820 by 400 and docks it bottom right with the same 55-unit gap as
        /// ConfigurarModo0R (455 = 400 + 55). It then applies the same column widths as
        /// ConfigurarModo1L.
        /// </summary>
        private void ConfigurarModo1R()
        {
            try
            {
                Application.Current.MainWindow.Width = 820;
                Application.Current.MainWindow.Height = 400;
                Application.Current.MainWindow.WindowStartupLocation = WindowStartupLocation.Manual;

                Application.Current.MainWindow.Left = SystemParameters.PrimaryScreenWidth - 820;
                Application.Current.MainWindow.Top = SystemParameters.PrimaryScreenHeight - 455;

                Grid PrincipalGrid = (Grid)Application.Current.MainWindow.FindName("GrillaPrincipal");
                Grid Vista2dGrid = (Grid)Application.Current.MainWindow.FindName("GrillaVista2d");
                PrincipalGrid.ColumnDefinitions[0].Width = new GridLength(200);
                Vista2dGrid.ColumnDefinitions[2].Width = new GridLength(127);
            }
            catch { }
        }

        public ICommand ComandoMiscelanea_ConfiguracionModo1R_Configurar
        {
            get
            {
                return new RelayCommand(ConfigurarModo1R);
            }
        }

        /// <summary>
        /// Collapses both side columns to width 0. ConfigurarModo1L is the counterpart that sets
        /// them back to 200 and 127.
        /// </summary>
        private void ConfigurarModo2L()
        {
            try
            {
                Grid PrincipalGrid = (Grid)Application.Current.MainWindow.FindName("GrillaPrincipal");
                Grid Vista2dGrid = (Grid)Application.Current.MainWindow.FindName("GrillaVista2d");
                PrincipalGrid.ColumnDefinitions[0].Width = new GridLength(0);
                Vista2dGrid.ColumnDefinitions[2].Width = new GridLength(0);
            }
            catch { }
        }

        public ICommand ComandoMiscelanea_ConfiguracionModo2L_Configurar
        {
            get
            {
                return new RelayCommand(ConfigurarModo2L);
            }
        }

        /// <summary>
        /// A 550 by 400 docked layout with both side columns collapsed. Left uses the literal 550
        /// rather than the window's Width, so the two numbers have to change together.
        /// </summary>
        private void ConfigurarModo2R()
        {
            try
            {
                Application.Current.MainWindow.Width = 550;
                Application.Current.MainWindow.Height = 400;
                Application.Current.MainWindow.WindowStartupLocation = WindowStartupLocation.Manual;

                Application.Current.MainWindow.Left = SystemParameters.PrimaryScreenWidth - 550;
                Application.Current.MainWindow.Top = SystemParameters.PrimaryScreenHeight - 455;

                Grid PrincipalGrid = (Grid)Application.Current.MainWindow.FindName("GrillaPrincipal");
                Grid Vista2dGrid = (Grid)Application.Current.MainWindow.FindName("GrillaVista2d");
                PrincipalGrid.ColumnDefinitions[0].Width = new GridLength(0);
                Vista2dGrid.ColumnDefinitions[2].Width = new GridLength(0);
            }
            catch { }
        }

        public ICommand ComandoMiscelanea_ConfiguracionModo2R_Configurar
        {
            get
            {
                return new RelayCommand(ConfigurarModo2R);
            }
        }

        /// <summary>
        /// Shows the coordinates canvas. The ink editing commands further down hide it again.
        /// </summary>
        private void MostrarCoordenadas()
        {
            try
            {
                SolarPanelWindow.CoordinatesMainCanvas.Visibility = Visibility.Visible;
            }
            catch { }
        }

        public ICommand ModoCoordenadas_Correr
        {
            get
            {
                return new RelayCommand(MostrarCoordenadas);
            }
        }

        #endregion

        #region "Diagrama Solar Polar Cartesiano"

        #region "Miscelánea"

        /// <summary>
        /// Forwards to the ImageExport model. The change notification is raised under
        /// "ImageExport", not under this property's own name.
        /// </summary>
        public int Ancho_MV
        {
            get { return area_MV.Width; }
            set
            {
                if (area_MV.Width != value)
                {
                    area_MV.Width = value;
                    PropiedadCambiada("ImageExport");
                }
            }
        }
        /// <summary>
        /// Same pattern as Ancho_MV. GuardarImagen derives its height from the width text box and
        /// does not read this property.
        /// </summary>
        public int Alto_MV
        {
            get { return area_MV.Height; }
            set
            {
                if (area_MV.Height != value)
                {
                    area_MV.Height = value;
                    PropiedadCambiada("ImageExport");
                }
            }
        }

        /// <summary>
        /// Lets the user pick a raster image, shows it as a uniformly stretched brush on the
        /// background rectangle, and keeps a clone for printing. Success, cancel and failure each
        /// get their own console line and progress bar colour. The finally block sets the bar value
        /// to 100 in every case.
        /// </summary>
        private void ImportarImagen()
        {
            try
            {
                System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
                openFileDialog.Title = "Lynx4D - Import Image";
                openFileDialog.Filter = "Windows Bitmaps|*.bmp|TIFF|*.tif;*.tiff|PNG|*.png|JPEG|*.jpeg;*.jpg|GIF|*.gif";
                openFileDialog.FilterIndex = 0;
                openFileDialog.RestoreDirectory = true;
                // openFileDialog1 is the same object as openFileDialog; the using block disposes
                // that dialog when the import ends.
                using (System.Windows.Forms.OpenFileDialog openFileDialog1 = openFileDialog)
                {
                    if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        BitmapImage imagenBitmap = new BitmapImage();

                        using (FileStream stream = File.OpenRead(openFileDialog1.FileName))
                        {
                            imagenBitmap.BeginInit();
                            // With OnLoad, EndInit decodes the whole file while the stream is
                            // still open. The bitmap therefore stays usable after the using block
                            // closes the stream, and the file is not kept locked.
                            imagenBitmap.CacheOption = BitmapCacheOption.OnLoad;
                            imagenBitmap.StreamSource = stream;
                            imagenBitmap.EndInit();

                            // The clone is taken while the stream is still open. ImprimirImagen
                            // later builds its printed Image from this copy.
                            ImagenCargada = imagenBitmap.Clone();
                        }

                        ImageBrush imageBrush = new ImageBrush(imagenBitmap);
                        imageBrush.Stretch = Stretch.Uniform;

                        // Replaces whatever fill the background rectangle had; only the most
                        // recently imported image is shown.
                        SolarPanelWindow.ImageBackgroundRectangle.Fill = imageBrush;
                        AlnoviaConsoleCommandWPF.ActiveConsole.WriteLineInOutput(CommandMessages.TranslateWithState(Translator.ETranslation.lyImportImage, ECommandState.Success), ConsoleAppearance.Console_Text_Ok);
                        AlnoviaConsoleCommandWPF.ActiveConsole.ProgressBar.Foreground = ConsoleAppearance.ProgressBar_Ok;
                    }
                    else
                    {
                        AlnoviaConsoleCommandWPF.ActiveConsole.WriteLineInOutput(CommandMessages.TranslateWithState(Translator.ETranslation.lyImportImage, ECommandState.Cancel), ConsoleAppearance.Console_Text_Warning);
                        AlnoviaConsoleCommandWPF.ActiveConsole.ProgressBar.Foreground = ConsoleAppearance.ProgressBar_Warning;
                    }
                }
            }
            catch
            {
                AlnoviaConsoleCommandWPF.ActiveConsole.WriteLineInOutput(CommandMessages.TranslateWithState(Translator.ETranslation.lyImportImage, ECommandState.Failure), ConsoleAppearance.Console_Text_Error);
                AlnoviaConsoleCommandWPF.ActiveConsole.ProgressBar.Foreground = ConsoleAppearance.ProgressBar_Error;
            }
            finally
            {
                AlnoviaConsoleCommandWPF.ActiveConsole.ProgressBar.Value = 100;
            }
        }

        public ICommand Comando_Solar_DSPC_Imagen_ImportarImagen
        {
            get
            {
                return new RelayCommand(ImportarImagen);
            }
        }


        /// <summary>
        /// Exports the 2D view as a PNG sized from the width text box. The pointer canvas is hidden
        /// first so it is not captured, and the finally block shows it again only if it was visible
        /// before. A non-numeric width makes Convert.ToInt32 throw, which lands in the failure
        /// branch.
        /// </summary>
        private void GuardarImagen()
        {
            Canvas canvasNavegador = SolarPanelWindow.CoordinatesPointerCanvas;
            Visibility VisibilidadOriginal = canvasNavegador.Visibility;

            if (canvasNavegador.Visibility == Visibility.Visible)
            {
                canvasNavegador.Visibility = Visibility.Hidden;
            }

            try
            {
                UIElement vista2d = SolarPanelWindow.View2d;
                TextBox textoAncho = SolarPanelWindow.ImageWidthTextBox;
                TextBox textoAlto = SolarPanelWindow.ImageHeightTextBox;

                int ancho = Convert.ToInt32(textoAncho.Text);
                int alto = Convert.ToInt32(textoAlto.Text);
                // The user's height entry is discarded. It is forced to half the width and written
                // back to the box, keeping a 2:1 ratio; a width of 721 gives a height of 360
                // through integer division.
                alto = ancho / 2;
                textoAlto.Text = Convert.ToString(alto);

                // Integer arithmetic happens before the conversion to double. Width 720 gives
                // 720*96/360 = 192, and height 360 gives 360*96/180 = 192. Width 1000 gives
                // 96000/360 = 266, with the fraction dropped. Math.Abs only changes the sign of a
                // negative result.
                double resolucionX = Math.Abs(ancho * 96 / 360);
                double resolucionY = Math.Abs(alto * 96 / 180);

                // A new exporter is built on each call, with the view element attached. area_MV,
                // Ancho_MV and Alto_MV are not read here.
                ElementImageExporter exportador = new ElementImageExporter(ancho, alto, resolucionX, resolucionY)
                {
                    Element = vista2d
                };

                // A false result from the save dialog is reported as a cancel, not as an error.
                if (exportador.SavePngWithDialog())
                {
                    AlnoviaConsoleCommandWPF.ActiveConsole.WriteLineInOutput(CommandMessages.TranslateWithState(Translator.ETranslation.lyExportImage, ECommandState.Success), ConsoleAppearance.Console_Text_Ok);
                    AlnoviaConsoleCommandWPF.ActiveConsole.ProgressBar.Foreground = ConsoleAppearance.ProgressBar_Ok;
                }
                else
                {
                    AlnoviaConsoleCommandWPF.ActiveConsole.WriteLineInOutput(CommandMessages.TranslateWithState(Translator.ETranslation.lyExportImage, ECommandState.Cancel), ConsoleAppearance.Console_Text_Warning);
                    AlnoviaConsoleCommandWPF.ActiveConsole.ProgressBar.Foreground = ConsoleAppearance.ProgressBar_Warning;
                }
            }
            catch
            {
                AlnoviaConsoleCommandWPF.ActiveConsole.WriteLineInOutput(CommandMessages.TranslateWithState(Translator.ETranslation.lyExportImage, ECommandState.Failure), ConsoleAppearance.Console_Text_Error);
                AlnoviaConsoleCommandWPF.ActiveConsole.ProgressBar.Foreground = ConsoleAppearance.ProgressBar_Error;
            }
            finally
            {
                if (VisibilidadOriginal == Visibility.Visible)
                {
                    canvasNavegador.Visibility = Visibility.Visible;
                }
                AlnoviaConsoleCommandWPF.ActiveConsole.ProgressBar.Value = 100;
            }
        }

        public ICommand Comando_Solar_DSPC_Imagen_GuardarImagen
        {
            get
            {
                return new RelayCommand(GuardarImagen);
            }
        }


        /// <summary>
        /// Prints a composite of all drawing layers at a fixed 360 by 180 size. The composite is a
        /// black border, the imported image with the current slider transforms, then clones of each
        /// layer canvas, all merged into one new canvas. The live canvases are never placed in the
        /// printed tree. The pointer canvas is hidden while the composite is built and restored in
        /// finally if it was visible.
        /// </summary>
        private void ImprimirImagen()
        {
            Canvas canvasNavegador = SolarPanelWindow.CoordinatesPointerCanvas;
            Visibility VisibilidadOriginal = canvasNavegador.Visibility;

            if (canvasNavegador.Visibility == Visibility.Visible)
            {
                canvasNavegador.Visibility = Visibility.Hidden;
            }

            try
            {
                double Ancho = 360;
                double Alto = 180;

                // The border matches the printed area. Its transparent fill leaves only the 1-unit
                // outline visible.
                System.Windows.Shapes.Rectangle bordeArea = new System.Windows.Shapes.Rectangle
                {
                    Width = Ancho,
                    Height = Alto,
                    Stroke = Brushes.Black,
                    StrokeThickness = 1
                };
                bordeArea.Fill = Brushes.Transparent;
                Image image_Disco = new Image
                {
                    Source = ImagenCargada,
                    Width = Ancho,
                    Height = Alto,
                    Stretch = Stretch.Uniform
                };
                // Opacity, offset and scale are read from the image sliders when printing. The Y
                // slider value is doubled before use, while X is used as is.
                image_Disco.Opacity = SolarPanelWindow.ImageOpacitySlider.Value;
                image_Disco.RenderTransformOrigin = new Point(0.5, 0.5);
                // Children of a TransformGroup apply in order, so the translation is applied first
                // and then scaled about the image centre (RenderTransformOrigin 0.5, 0.5). At
                // scale 2, an X offset of 10 moves the image 20 units.
                TranslateTransform translateTransform = new TranslateTransform
                {
                    X = SolarPanelWindow.ImageXSlider.Value,
                    Y = SolarPanelWindow.ImageYSlider.Value * 2
                };
                ScaleTransform scaleTransform = new ScaleTransform
                {
                    ScaleX = SolarPanelWindow.ImageScaleSlider.Value,
                    ScaleY = SolarPanelWindow.ImageScaleSlider.Value
                };

                TransformGroup transformGroup = new TransformGroup();
                transformGroup.Children.Add(translateTransform);
                transformGroup.Children.Add(scaleTransform);
                image_Disco.RenderTransform = transformGroup;
                Canvas canvasDisco = new Canvas
                {
                    Width = Ancho,
                    Height = Alto
                };
                canvasDisco.Children.Add(image_Disco);
                // Each live layer is read from the window only to be cloned; only the clones go
                // into the printed canvas.
                Canvas grillaSombrasQuemada = SolarPanelWindow.ShadowLayerBakedCanvas;
                Canvas grillaSombras = SolarPanelWindow.ShadowLayerCanvas;
                Canvas grillaDiagrama = SolarPanelWindow.DiagramLayerCanvas;
                Canvas grillaTrayectoriaQuemada = SolarPanelWindow.SunPathBakedCanvas;
                Canvas grillaTrayectoria = SolarPanelWindow.SunPathLayerCanvas;
                ContentControl grillaAngulos = SolarPanelWindow.AngleLayerControl;
                Canvas grillaAnguloInteractivo = SolarPanelWindow.InteractiveAngleLayerCanvas;
                Canvas grillaAnguloInteractivoQuemado = SolarPanelWindow.InteractiveAngleBakedCanvas;
                ContentControl grillaLeyenda = SolarPanelWindow.LegendLayerControl;
                Canvas grillaEtiquetas = SolarPanelWindow.LabelLayerCanvas;
                InkCanvas PinturaInkCanvas = SolarPanelWindow.PaintInkCanvas;

                UIElement Visual_grillaSombrasQuemada = ShapeBuilder.CloneElement(grillaSombrasQuemada);
                UIElement Visual_grillaSombras = ShapeBuilder.CloneElement(grillaSombras);
                UIElement Visual_grillaDiagrama = ShapeBuilder.CloneElement(grillaDiagrama);
                UIElement Visual_grillaTrayectoriaQuemada = ShapeBuilder.CloneElement(grillaTrayectoriaQuemada);
                UIElement Visual_grillaTrayectoria = ShapeBuilder.CloneElement(grillaTrayectoria);
                UIElement Visual_grillaAngulos = ShapeBuilder.CloneElement(grillaAngulos);
                UIElement Visual_grillaAnguloInteractivo = ShapeBuilder.CloneElement(grillaAnguloInteractivo);
                UIElement Visual_grillaAnguloInteractivoQuemado = ShapeBuilder.CloneElement(grillaAnguloInteractivoQuemado);
                UIElement Visual_grillaLeyenda = ShapeBuilder.CloneElement(grillaLeyenda);
                UIElement Visual_grillaEtiquetas = ShapeBuilder.CloneElement(grillaEtiquetas);
                UIElement Visual_PinturaInkCanvas = ShapeBuilder.CloneElement(PinturaInkCanvas);

                PrintDialog Imprimir = new PrintDialog();

                // Clones are passed to MergeIntoCanvas in this list order: border and image first,
                // ink canvas last.
                Canvas GrillaCapas = ShapeBuilder.MergeIntoCanvas(new List<UIElement>
                {
                    bordeArea,
                    canvasDisco,
                    Visual_grillaSombrasQuemada,
                    Visual_grillaSombras,
                    Visual_grillaDiagrama,
                    Visual_grillaTrayectoriaQuemada,
                    Visual_grillaTrayectoria,
                    Visual_grillaAngulos,
                    Visual_grillaAnguloInteractivo,
                    Visual_grillaAnguloInteractivoQuemado,
                    Visual_grillaLeyenda,
                    Visual_grillaEtiquetas,
                    Visual_PinturaInkCanvas
                }
                , Ancho, Alto);

                // The PrintDialog instance supplies the printable area before ShowDialog is
                // called. Measure and Arrange then lay out the merged canvas, which is never shown
                // on screen, so it has a size when PrintVisual renders it.
                System.Windows.Size size = new System.Windows.Size(Imprimir.PrintableAreaWidth, Imprimir.PrintableAreaHeight);

                GrillaCapas.Measure(size);
                GrillaCapas.Arrange(new System.Windows.Rect(0, 0, size.Width, size.Height));

                if (GrillaCapas == null)
                {
                    throw new Exception();
                }


                // ShowDialog returns bool?. Only an explicit true prints; false or null is
                // reported as a cancel.
                if (Imprimir.ShowDialog() == true)
                {
                    Imprimir.PrintVisual(GrillaCapas, "Print View");
                    AlnoviaConsoleCommandWPF.ActiveConsole.WriteLineInOutput(CommandMessages.TranslateWithState(Translator.ETranslation.lyPrintImage, ECommandState.Success), ConsoleAppearance.Console_Text_Ok);
                    AlnoviaConsoleCommandWPF.ActiveConsole.ProgressBar.Foreground = ConsoleAppearance.ProgressBar_Ok;
                }
                else
                {
                    AlnoviaConsoleCommandWPF.ActiveConsole.WriteLineInOutput(CommandMessages.TranslateWithState(Translator.ETranslation.lyPrintImage, ECommandState.Cancel), ConsoleAppearance.Console_Text_Warning);
                    AlnoviaConsoleCommandWPF.ActiveConsole.ProgressBar.Foreground = ConsoleAppearance.ProgressBar_Warning;
                }
            }
            catch
            {
                AlnoviaConsoleCommandWPF.ActiveConsole.WriteLineInOutput(CommandMessages.TranslateWithState(Translator.ETranslation.lyPrintImage, ECommandState.Failure), ConsoleAppearance.Console_Text_Error);
                AlnoviaConsoleCommandWPF.ActiveConsole.ProgressBar.Foreground = ConsoleAppearance.ProgressBar_Error;
            }
            finally
            {
                if (VisibilidadOriginal == Visibility.Visible)
                {
                    canvasNavegador.Visibility = Visibility.Visible;
                }
                AlnoviaConsoleCommandWPF.ActiveConsole.ProgressBar.Value = 100;
            }
        }

        public ICommand Comando_Solar_DSPC_Imagen_Imprimir
        {
            get
            {
                return new RelayCommand(ImprimirImagen);
            }
        }

        private bool Tabla_Solar_CommandCanExecute()
        {
            return true;
        }



        /// <summary>
        /// Switches the ink canvas to drawing with a pen cursor and hides the coordinates canvas.
        /// The eraser and select modes also hide it, but they turn the custom cursor off, so the
        /// canvas falls back to its own cursor in those modes.
        /// </summary>
        private void PintarTinta()
        {
            try
            {
                SolarPanelWindow.CoordinatesMainCanvas.Visibility = Visibility.Hidden;

                var inkCanvas = SolarPanelWindow.PaintInkCanvas;
                inkCanvas.EditingMode = InkCanvasEditingMode.Ink;
                inkCanvas.UseCustomCursor = true;
                inkCanvas.Cursor = System.Windows.Input.Cursors.Pen;
            }
            catch { }
        }

        public ICommand AlnoviaInkCanvasT1_Pintar
        {
            get
            {
                return new RelayCommand(PintarTinta);
            }
        }

        /// <summary>
        /// Point erase removes only the ink under the eraser and can split a stroke in two. Stroke
        /// erase, below, removes whole strokes.
        /// </summary>
        private void BorrarTintaPorPunto()
        {
            try
            {
                SolarPanelWindow.CoordinatesMainCanvas.Visibility = Visibility.Hidden;
                var inkCanvas = SolarPanelWindow.PaintInkCanvas;
                inkCanvas.EditingMode = InkCanvasEditingMode.EraseByPoint;
                inkCanvas.UseCustomCursor = false;
            }
            catch { }
        }

        public ICommand AlnoviaInkCanvasT1_BorrarPorPunto
        {
            get
            {
                return new RelayCommand(BorrarTintaPorPunto);
            }
        }

        private void BorrarTintaPorTrazo()
        {
            try
            {
                SolarPanelWindow.CoordinatesMainCanvas.Visibility = Visibility.Hidden;
                var inkCanvas = SolarPanelWindow.PaintInkCanvas;
                inkCanvas.EditingMode = InkCanvasEditingMode.EraseByStroke;
                inkCanvas.UseCustomCursor = false;
            }
            catch { }
        }

        public ICommand AlnoviaInkCanvasT1_BorrarPorTrazo
        {
            get
            {
                return new RelayCommand(BorrarTintaPorTrazo);
            }
        }

        /// <summary>
        /// Clears every stroke but leaves the editing mode and the coordinates canvas visibility as
        /// they were.
        /// </summary>
        private void BorrarTodaLaTinta()
        {
            try
            {
                var inkCanvas = SolarPanelWindow.PaintInkCanvas;
                inkCanvas.Strokes.Clear();
            }
            catch { }
        }

        public ICommand AlnoviaInkCanvasT1_BorrarTodo
        {
            get
            {
                return new RelayCommand(BorrarTodaLaTinta);
            }
        }
        private void SeleccionarTinta()
        {
            try
            {
                SolarPanelWindow.CoordinatesMainCanvas.Visibility = Visibility.Hidden;
                var inkCanvas = SolarPanelWindow.PaintInkCanvas;
                inkCanvas.EditingMode = InkCanvasEditingMode.Select;
                inkCanvas.UseCustomCursor = false;
            }
            catch { }
        }

        public ICommand EnableSelectModeCommand
        {
            get
            {
                return new RelayCommand(SeleccionarTinta);
            }
        }

        #endregion

        #region "Trayectoria Solar Diaria"

        /// <summary>
        /// After the notification, a latitude change redraws both the diagram layer and the sun
        /// path layer.
        /// </summary>
        public double Latitud_MV
        {
            get { return coordenadaSolar_MV.Latitude; }
            set
            {
                if (coordenadaSolar_MV.Latitude != value)
                {
                    coordenadaSolar_MV.Latitude = value;
                    PropiedadCambiada("Latitud_MV");
                    ActualizarCapasLatitud();
                }
            }
        }
        /// <summary>
        /// Stored as SurfaceAzimuth. A change replaces every child of ShadowLayerCanvas with one
        /// new canvas from ChartRenderer.CreateRepeatedCanvas. Unburned patterns on that layer are
        /// discarded; burned ones on ShadowLayerBakedCanvas stay.
        /// </summary>
        public double Norte_MV
        {
            get { return coordenadaSolar_MV.SurfaceAzimuth; }
            set
            {
                if (coordenadaSolar_MV.SurfaceAzimuth != value)
                {
                    coordenadaSolar_MV.SurfaceAzimuth = value;
                    PropiedadCambiada("Norte_MV");
                    AplicarNuevaDireccionNorte();
                }
            }
        }
        /// <summary>
        /// Stored as ShadingMinSteps. After notifying, it updates the day slider's maximum and
        /// redraws only the sun path layer.
        /// </summary>
        public int Mes_MV
        {
            get { return coordenadaSolar_MV.ShadingMinSteps; }
            set
            {
                if (coordenadaSolar_MV.ShadingMinSteps != value)
                {
                    coordenadaSolar_MV.ShadingMinSteps = value;
                    PropiedadCambiada("Mes_MV");
                    // The slider maximum follows the stored value. 4, 6, 9 or 11 give 30; 2 gives
                    // 28; anything else, including out-of-range numbers, gives 31. The int is
                    // widened to double for the Contains test.
                    Slider SliderDia = SolarPanelWindow.DaySlider;
                    if (new List<double> { 4, 6, 9, 11 }.Contains(coordenadaSolar_MV.ShadingMinSteps))
                    {
                        SliderDia.Maximum = 30;
                    }
                    else if (coordenadaSolar_MV.ShadingMinSteps == 2)
                    {
                        SliderDia.Maximum = 28;
                    }
                    else
                    {
                        SliderDia.Maximum = 31;
                    }
                    CargarNuevaProyeccionSolarMes();
                }
            }
        }

        /// <summary>
        /// Stored as ShadingMaxSteps. The maximum that Mes_MV sets on the slider is not checked
        /// here, so a larger value is stored as given.
        /// </summary>
        public int Dia_MV
        {
            get { return coordenadaSolar_MV.ShadingMaxSteps; }
            set
            {
                if (coordenadaSolar_MV.ShadingMaxSteps != value)
                {
                    coordenadaSolar_MV.ShadingMaxSteps = value;
                    PropiedadCambiada("Dia_MV");
                    CargarNuevaProyeccionSolarDia();
                }
            }
        }

        /// <summary>
        /// Stored as SolarNoonHour. Like Minuto_MV, which is stored as DayOfYear, it redraws only
        /// the sun path layer.
        /// </summary>
        public int Hora_MV
        {
            get { return coordenadaSolar_MV.SolarNoonHour; }
            set
            {
                if (coordenadaSolar_MV.SolarNoonHour != value)
                {
                    coordenadaSolar_MV.SolarNoonHour = value;
                    PropiedadCambiada("Hora_MV");
                    CargarNuevaProyeccionSolarHora();
                }
            }
        }
        public int Minuto_MV
        {
            get { return coordenadaSolar_MV.DayOfYear; }
            set
            {
                if (coordenadaSolar_MV.DayOfYear != value)
                {
                    coordenadaSolar_MV.DayOfYear = value;
                    PropiedadCambiada("Minuto_MV");
                    CargarNuevaProyeccionSolarMinuto();
                }
            }
        }

        /// <summary>
        /// Stored as IsPrimaryEnabled; any change redraws the diagram layer. DibujarDiagrama itself
        /// does not read the flag.
        /// </summary>
        public bool Solar_DSPC_Diagrama_Capa_Visibilidad_MV
        {
            get { return capaVisibilidad_MV.IsPrimaryEnabled; }
            set
            {
                if (capaVisibilidad_MV.IsPrimaryEnabled != value)
                {
                    capaVisibilidad_MV.IsPrimaryEnabled = value;
                    PropiedadCambiada("Solar_DSPC_Diagrama_Capa_Visibilidad_MV");
                    Solar_DSPC_Diagrama_Capa_Visibilidad_MV_Actualizado();
                }
            }
        }

        /// <summary>
        /// Stored as IsSecondaryEnabled; any change redraws the sun path layer.
        /// DibujarTrayectoriaSolar does not read the flag.
        /// </summary>
        public bool Solar_DSPC_TrayectoriaSolar_Capa_Visibilidad_MV
        {
            get { return capaVisibilidad_MV.IsSecondaryEnabled; }
            set
            {
                if (capaVisibilidad_MV.IsSecondaryEnabled != value)
                {
                    capaVisibilidad_MV.IsSecondaryEnabled = value;
                    PropiedadCambiada("Solar_DSPC_TrayectoriaSolar_Capa_Visibilidad_MV");
                    Solar_DSPC_TrayectoriaSolar_Capa_Visibilidad_MV_Actualizado();
                }
            }
        }

        /// <summary>
        /// Stored as SecondValue. The follow-up call reaches SinAccion, so no layer is redrawn.
        /// </summary>
        public double AnguloPV_MV
        {
            get { return capaVisibilidad_MV.SecondValue; }
            set
            {
                if (capaVisibilidad_MV.SecondValue != value)
                {
                    capaVisibilidad_MV.SecondValue = value;
                    PropiedadCambiada("AnguloPV_MV");
                    CargarNuevaProyeccionSolarAnguloPV();
                }
            }
        }
        /// <summary>
        /// Alpha and beta only store and notify. Their lines appear only when the burn commands
        /// read these values.
        /// </summary>
        public double AnguloAlpha_MV
        {
            get { return capaVisibilidad_MV.FirstValue; }
            set
            {
                if (capaVisibilidad_MV.FirstValue != value)
                {
                    capaVisibilidad_MV.FirstValue = value;
                    PropiedadCambiada("AnguloAlpha_MV");
                }
            }
        }
        public double AnguloBeta_MV
        {
            get { return capaVisibilidad_MV.DefaultAngle; }
            set
            {
                if (capaVisibilidad_MV.DefaultAngle != value)
                {
                    capaVisibilidad_MV.DefaultAngle = value;
                    PropiedadCambiada("AnguloBeta_MV");
                }
            }
        }

        private void Solar_DSPC_Diagrama_Capa_Visibilidad_MV_Actualizado()
        {
            DibujarDiagrama();
        }

        private void Solar_DSPC_TrayectoriaSolar_Capa_Visibilidad_MV_Actualizado()
        {
            DibujarTrayectoriaSolar();
        }

        /// <summary>
        /// Public entry point that rebuilds the diagram canvas and then the sun path canvas. The
        /// baked canvases and the mask layer are left alone.
        /// </summary>
        public void RefreshAllLayers()
        {
            DibujarDiagrama();
            DibujarTrayectoriaSolar();
        }

        private void ActualizarCapasLatitud()
        {
            Solar_DSPC_Diagrama_Capa_Visibilidad_MV_Actualizado();
            Solar_DSPC_TrayectoriaSolar_Capa_Visibilidad_MV_Actualizado();
        }

        private void AplicarNuevaDireccionNorte()
        {
            ChartRenderer direccionNorte = new ChartRenderer();
            // The north angle is passed straight to CreateRepeatedCanvas, and the result becomes
            // the only child of the shadow layer.
            Canvas grillaDireccionNorte = direccionNorte.CreateRepeatedCanvas(Norte_MV);
            Canvas grillaSombras = SolarPanelWindow.ShadowLayerCanvas;
            grillaSombras.Children.Clear();
            grillaSombras.Children.Add(grillaDireccionNorte);
            SinAccion();
        }

        private void CargarNuevaProyeccionSolarMes()
        {
            Solar_DSPC_TrayectoriaSolar_Capa_Visibilidad_MV_Actualizado();
        }
        private void CargarNuevaProyeccionSolarDia()
        {
            Solar_DSPC_TrayectoriaSolar_Capa_Visibilidad_MV_Actualizado();
        }

        private void CargarNuevaProyeccionSolarHora()
        {
            Solar_DSPC_TrayectoriaSolar_Capa_Visibilidad_MV_Actualizado();
        }

        private void CargarNuevaProyeccionSolarMinuto()
        {
            Solar_DSPC_TrayectoriaSolar_Capa_Visibilidad_MV_Actualizado();
        }

        private void CargarNuevaProyeccionSolarAnguloPV()
        {
            SinAccion();
        }

        /// <summary>
        /// Adds a vertical line at x = alpha + 180 across the full 180-unit height of the baked
        /// canvas. Alpha 0 lands at the centre, x = 180; alpha -90 lands at x = 90. Lines
        /// accumulate until LimpiarAnguloInteractivo runs. The stroke is the static
        /// Apariencia.acimuthStrokeColor as it stands at burn time.
        /// </summary>
        private void QuemarAnguloAlpha()
        {
            Canvas LienzoControl_TrayectoriaInteractiva_AnguloAlphaInteractivo = SolarPanelWindow.InteractiveAngleBakedCanvas;
            double PS_AlphainteractivoX = AnguloAlpha_MV + 180;
            LineGeometry Alpha_UnionX = new LineGeometry();
            Alpha_UnionX.StartPoint = new Point(PS_AlphainteractivoX, 0);
            Alpha_UnionX.EndPoint = new Point(PS_AlphainteractivoX, 180);
            System.Windows.Shapes.Path Path_Alpha_UnionX = new System.Windows.Shapes.Path();
            Path_Alpha_UnionX.Stroke = new SolidColorBrush(Apariencia.acimuthStrokeColor);
            Path_Alpha_UnionX.StrokeThickness = 0.5;
            Path_Alpha_UnionX.Data = Alpha_UnionX;
            LienzoControl_TrayectoriaInteractiva_AnguloAlphaInteractivo.Children.Add(Path_Alpha_UnionX);
            AlnoviaConsoleCommandWPF.ActiveConsole.WriteLineInOutput(CommandMessages.Translate(Translator.ETranslation.Quemar_Satisfactoriamente), ConsoleAppearance.Console_Text_Ok);
        }

        public ICommand Comando_Solar_DSPC_AnguloAlphaInteractivo_Quemar
        {
            get
            {
                return new RelayCommand(QuemarAnguloAlpha);
            }
        }

        /// <summary>
        /// Adds a horizontal line at y = (90 - beta) * 2 across x 0 to 360. Beta 90 gives y = 0 at
        /// the top, beta 30 gives 120, and beta 0 gives 180 at the bottom. The stroke is the static
        /// Apariencia.altitudeStrokeColor.
        /// </summary>
        private void QuemarAnguloBeta()
        {
            Canvas LienzoControl_TrayectoriaInteractiva_AnguloBetaInteractivo = SolarPanelWindow.InteractiveAngleBakedCanvas;
            double PS_BetaInteractivoY = (90 - AnguloBeta_MV) * 2;
            LineGeometry Beta_UnionY = new LineGeometry();
            Beta_UnionY.StartPoint = new Point(0, PS_BetaInteractivoY);
            Beta_UnionY.EndPoint = new Point(360, PS_BetaInteractivoY);
            System.Windows.Shapes.Path Path_Beta_UnionY = new System.Windows.Shapes.Path();
            Path_Beta_UnionY.Stroke = new SolidColorBrush(Apariencia.altitudeStrokeColor);
            Path_Beta_UnionY.StrokeThickness = 0.5;
            Path_Beta_UnionY.Data = Beta_UnionY;
            LienzoControl_TrayectoriaInteractiva_AnguloBetaInteractivo.Children.Add(Path_Beta_UnionY);
            AlnoviaConsoleCommandWPF.ActiveConsole.WriteLineInOutput(CommandMessages.Translate(Translator.ETranslation.Quemar_Satisfactoriamente), ConsoleAppearance.Console_Text_Ok);
        }

        public ICommand Comando_Solar_DSPC_AnguloBetaInteractivo_Quemar
        {
            get
            {
                return new RelayCommand(QuemarAnguloBeta);
            }
        }

        /// <summary>
        /// Clears alpha and beta lines together, because both burn into
        /// InteractiveAngleBakedCanvas.
        /// </summary>
        private void LimpiarAnguloInteractivo()
        {
            Canvas grillaAnguloInteractivoQuemado = SolarPanelWindow.InteractiveAngleBakedCanvas;
            grillaAnguloInteractivoQuemado.Children.Clear();
        }

        public ICommand Comando_Solar_DSPC_CapaAnguloInteractivo_Limpiar
        {
            get
            {
                return new RelayCommand(LimpiarAnguloInteractivo);
            }
        }

        /// <summary>
        /// Empty method used as a no-op target, both by NoOpCommand and by the setters and helpers
        /// that need no redraw.
        /// </summary>
        private void SinAccion()
        {
        }

        public ICommand NoOpCommand
        {
            get
            {
                return new RelayCommand(SinAccion);
            }
        }

        #endregion

        #region "Patrones"

        /// <summary>
        /// Empties the live pattern layer and resets SolarShadowCalculator.ProcessedCount. After
        /// that, the next burn adds nothing to Step for the cleared patterns.
        /// </summary>
        private void LimpiarPatrones()
        {
            Canvas grillaSombras = SolarPanelWindow.ShadowLayerCanvas;
            grillaSombras.Children.Clear();
            SolarShadowCalculator.ProcessedCount = 0;
        }

        public ICommand ClearPatternCanvasCommand
        {
            get
            {
                return new RelayCommand(LimpiarPatrones);
            }
        }

        /// <summary>
        /// Moves every live pattern element onto the baked canvas and advances
        /// SolarShadowCalculator.Step by ProcessedCount, which itself is left unchanged. For
        /// example, Step 5 with ProcessedCount 3 becomes Step 8.
        /// </summary>
        private void QuemarPatrones()
        {
            Canvas grillaQuemada = SolarPanelWindow.ShadowLayerBakedCanvas;
            Canvas grillaPatrones = SolarPanelWindow.ShadowLayerCanvas;
            SolarShadowCalculator.Step += SolarShadowCalculator.ProcessedCount;
            List<UIElement> elementos = new List<UIElement>();
            // The children are copied to a list, and the source is cleared, before re-adding. A
            // UIElement can have only one parent, and the collection cannot change while it is
            // being enumerated.
            foreach (UIElement elemento in grillaPatrones.Children)
            {
                elementos.Add(elemento);
            }
            grillaPatrones.Children.Clear();
            foreach (UIElement elemento in elementos)
            {
                grillaQuemada.Children.Add(elemento);
            }
            AlnoviaConsoleCommandWPF.ActiveConsole.WriteLineInOutput(CommandMessages.Translate(Translator.ETranslation.Quemar_Satisfactoriamente), ConsoleAppearance.Console_Text_Ok);
        }

        public ICommand Comando_Solar_DSPC_CapaPatrones_Quemar
        {
            get
            {
                return new RelayCommand(QuemarPatrones);
            }
        }

        /// <summary>
        /// Clears the baked patterns and sets Step back to 0. ProcessedCount and the live layer are
        /// left alone.
        /// </summary>
        private void BorrarPatronesQuemada()
        {
            Canvas grillaSombrasQuemada = SolarPanelWindow.ShadowLayerBakedCanvas;
            grillaSombrasQuemada.Children.Clear();
            SolarShadowCalculator.Step = 0;
        }

        public ICommand Comando_Solar_DSPC_CapaPatronesQuemada_Limpiar
        {
            get
            {
                return new RelayCommand(BorrarPatronesQuemada);
            }
        }

        /// <summary>
        /// Rebuilds the diagram layer from scratch for the current latitude. The old child is
        /// removed and a new canvas from CreateGridCanvas is added, so the layer holds exactly one
        /// child after each call.
        /// </summary>
        private void DibujarDiagrama()
        {
            Canvas grillaDiagrama = SolarPanelWindow.DiagramLayerCanvas;
            grillaDiagrama.Children.Clear();
            SunChartBuilder Dibujo_Personalizado = new SunChartBuilder();
            Canvas canvasDiagrama = Dibujo_Personalizado.CreateGridCanvas(Latitud_MV, 0.1);
            grillaDiagrama.Children.Add(canvasDiagrama);
        }

        public ICommand RefreshLatitudeLayerCommand
        {
            get
            {
                return new RelayCommand(DibujarDiagrama);
            }
        }

        /// <summary>
        /// Same clear-and-rebuild pattern for the sun path layer. It passes latitude, month, day,
        /// hour and minute in that order.
        /// </summary>
        private void DibujarTrayectoriaSolar()
        {
            Canvas grillaTrayectoria = SolarPanelWindow.SunPathLayerCanvas;
            grillaTrayectoria.Children.Clear();
            SunChartBuilder Dibujo_Personalizado = new SunChartBuilder();
            Canvas canvasTrayectoria = Dibujo_Personalizado.CreateSunPathCanvasWithMarker(
                Latitud_MV,
                Mes_MV,
                Dia_MV,
                Hora_MV,
                Minuto_MV,
                0.1
                );
            grillaTrayectoria.Children.Add(canvasTrayectoria);
        }
        public ICommand RefreshSunPathLayerCommand
        {
            get
            {
                return new RelayCommand(DibujarTrayectoriaSolar);
            }
        }

        #endregion

        #region "ProyeccionesMes"

        /// <summary>
        /// The baked sun path canvas is handed to DrawPathLines without being cleared first.
        /// Clearing it happens only in LimpiarTrayectoriaInteractiva.
        /// </summary>
        private void TrazarTrayectoriaInteractiva()
        {
            Canvas grillaTrayectoriaQuemada = SolarPanelWindow.SunPathBakedCanvas;
            SunChartBuilder Dibujo_Personalizado = new SunChartBuilder();
            Dibujo_Personalizado.DrawPathLines(
                Latitud_MV,
                Mes_MV,
                Dia_MV,
                grillaTrayectoriaQuemada,
                0.1
                );
        }

        public ICommand Comando_Solar_DSPC_TrayectoriaSolar_Capa_Quemar_Curva
        {
            get
            {
                return new RelayCommand(TrazarTrayectoriaInteractiva);
            }
        }

        /// <summary>
        /// Passes the full time, hour and minute, to DrawPositionMarker on the same baked canvas,
        /// again without clearing it.
        /// </summary>
        private void TrazarPuntoTrayectoriaInteractiva()
        {
            Canvas grillaTrayectoriaQuemada = SolarPanelWindow.SunPathBakedCanvas;
            SunChartBuilder Dibujo_Personalizado = new SunChartBuilder();
            Dibujo_Personalizado.DrawPositionMarker(
                Latitud_MV,
                Mes_MV,
                Dia_MV,
                Hora_MV,
                Minuto_MV,
                grillaTrayectoriaQuemada
                );
        }

        public ICommand Comando_Solar_DSPC_TrayectoriaSolar_Capa_Quemar_Punto
        {
            get
            {
                return new RelayCommand(TrazarPuntoTrayectoriaInteractiva);
            }
        }

        private void LimpiarTrayectoriaInteractiva()
        {
            Canvas grillaTrayectoriaQuemada = SolarPanelWindow.SunPathBakedCanvas;
            grillaTrayectoriaQuemada.Children.Clear();
        }

        public ICommand Comando_Solar_DSPC_TrayectoriaSolar_Capa_Limpiar
        {
            get
            {
                return new RelayCommand(LimpiarTrayectoriaInteractiva);
            }
        }

        /// <summary>
        /// Stores the current inputs into the slot chosen by Contador_Sugerencia, then rebuilds the
        /// mask from the four stored endpoints. It draws one polyline each for the start and end
        /// times, each spanning the date range. It also draws a list of polylines each for the
        /// start and end dates, each spanning the time range.
        /// </summary>
        public void RefreshShadowMask()
        {
            // All four edges use the same 0.3 line thickness. The 0.01667 passed to all four calls
            // is not read by CreateDayPolyline or CreateDayPolylines.
            double GrosorLinea_HoraInicio = 0.3;
            double GrosorLinea_FechaInicial = 0.3;
            double GrosorLinea_FechaFinal = 0.3;
            double GrosorLinea_HoraFinal = 0.3;

            // Only one pair is overwritten per call. With the counter at 0 and the hour input at
            // 9, Sugerencia_Hora_Inicio becomes 9, while the dates and the end time keep their
            // stored values.
            switch (Contador_Sugerencia)
            {
                case 0:
                    Sugerencia_Hora_Inicio = Hora_MV;
                    Sugerencia_Minuto_Inicio = Minuto_MV;
                    break;
                case 1:
                    Sugerencia_Mes_Inicial = Mes_MV;
                    Sugerencia_Dia_Inicial = Dia_MV;
                    break;
                case 2:
                    Sugerencia_Hora_Final = Hora_MV;
                    Sugerencia_Minuto_Final = Minuto_MV;
                    break;
                case 3:
                    Sugerencia_Mes_Final = Mes_MV;
                    Sugerencia_Dia_Final = Dia_MV;
                    break;
            }

            SunChartBuilder Dibujo_Personalizado = new SunChartBuilder();

            // Both time borders receive the same date range; only the hour and minute arguments
            // differ between them.
            System.Windows.Shapes.Polyline bordeHoraInicio = Dibujo_Personalizado.CreateDayPolyline(
            Latitud_MV,
            Sugerencia_Mes_Inicial,
            Sugerencia_Dia_Inicial,
            Sugerencia_Mes_Final,
            Sugerencia_Dia_Final,
            Sugerencia_Hora_Inicio,
            Sugerencia_Minuto_Inicio,
            0.01667,
            GrosorLinea_HoraInicio
            );

            System.Windows.Shapes.Polyline bordeHoraFinal = Dibujo_Personalizado.CreateDayPolyline(
            Latitud_MV,
            Sugerencia_Mes_Inicial,
            Sugerencia_Dia_Inicial,
            Sugerencia_Mes_Final,
            Sugerencia_Dia_Final,
            Sugerencia_Hora_Final,
            Sugerencia_Minuto_Final,
            0.01667,
            GrosorLinea_HoraFinal
            );

            // Both date borders receive the same time range; only the month and day arguments
            // differ between them.
            List<System.Windows.Shapes.Polyline> bordesFechaInicial = Dibujo_Personalizado.CreateDayPolylines(
            Latitud_MV,
            Sugerencia_Mes_Inicial,
            Sugerencia_Dia_Inicial,
            Sugerencia_Hora_Inicio,
            Sugerencia_Minuto_Inicio,
            Sugerencia_Hora_Final,
            Sugerencia_Minuto_Final,
            0.01667,
            GrosorLinea_FechaInicial
            );

            List<System.Windows.Shapes.Polyline> bordesFechaFinal = Dibujo_Personalizado.CreateDayPolylines(
            Latitud_MV,
            Sugerencia_Mes_Final,
            Sugerencia_Dia_Final,
            Sugerencia_Hora_Inicio,
            Sugerencia_Minuto_Inicio,
            Sugerencia_Hora_Final,
            Sugerencia_Minuto_Final,
            0.01667,
            GrosorLinea_FechaFinal
            );

            Canvas grillaMascara = SolarPanelWindow.MaskLayerCanvas;
            // Clearing first means the mask shows only the borders built in this call.
            grillaMascara.Children.Clear();

            // The two single polylines may be null and are then skipped. The two lists are
            // iterated without a null check, so CreateDayPolylines has to return a list, which may
            // be empty.
            if (bordeHoraInicio != null)
            {
                grillaMascara.Children.Add(bordeHoraInicio);
            }
            if (bordeHoraFinal != null)
            {
                grillaMascara.Children.Add(bordeHoraFinal);
            }
            foreach (var anillo in bordesFechaInicial)
            {
                grillaMascara.Children.Add(anillo);
            }
            foreach (var anillo in bordesFechaFinal)
            {
                grillaMascara.Children.Add(anillo);
            }
        }

        public ICommand RefreshShadowMaskCommand
        {
            get
            {
                return new RelayCommand(RefreshShadowMask);
            }
        }

        #endregion

        #region "ProyeccionesHora"

        /// <summary>
        /// Steps the counter back with wrap-around (0 goes to 3), loads that slot's stored pair
        /// into the input properties, then calls RefreshShadowMask. Loading goes through the
        /// setters, so the sun path layer redraws, and date slots also update the day slider
        /// maximum. RefreshShadowMask then writes the same values back into the slot before
        /// drawing.
        /// </summary>
        public void PreviousShadowMask()
        {
            if (Contador_Sugerencia == 0)
            {
                Contador_Sugerencia = 3;
            }
            else
            {
                Contador_Sugerencia--;
            }

            switch (Contador_Sugerencia)
            {
                case 0:
                    Hora_MV = Sugerencia_Hora_Inicio;
                    Minuto_MV = Sugerencia_Minuto_Inicio;
                    break;
                case 1:
                    // Month is assigned before day, so the slider maximum already matches the new
                    // month when the day value arrives.
                    Mes_MV = Sugerencia_Mes_Inicial;
                    Dia_MV = Sugerencia_Dia_Inicial;
                    break;
                case 2:
                    Hora_MV = Sugerencia_Hora_Final;
                    Minuto_MV = Sugerencia_Minuto_Final;
                    break;
                case 3:
                    Mes_MV = Sugerencia_Mes_Final;
                    Dia_MV = Sugerencia_Dia_Final;
                    break;
            }

            RefreshShadowMask();
        }

        public ICommand Comando_Solar_DSPC_MascaraDeSombreado_Anterior
        {
            get
            {
                return new RelayCommand(PreviousShadowMask);
            }
        }

        /// <summary>
        /// Forward counterpart of PreviousShadowMask: 3 wraps to 0, and loading and redrawing
        /// follow the same steps. Starting from slot 1, for example, the counter moves to 2 and the
        /// stored end hour and minute are copied into Hora_MV and Minuto_MV.
        /// </summary>
        public void NextShadowMask()
        {
            if (Contador_Sugerencia == 3)
            {
                Contador_Sugerencia = 0;
            }
            else
            {
                Contador_Sugerencia++;
            }

            switch (Contador_Sugerencia)
            {
                case 0:
                    Hora_MV = Sugerencia_Hora_Inicio;
                    Minuto_MV = Sugerencia_Minuto_Inicio;
                    break;
                case 1:
                    Mes_MV = Sugerencia_Mes_Inicial;
                    Dia_MV = Sugerencia_Dia_Inicial;
                    break;
                case 2:
                    Hora_MV = Sugerencia_Hora_Final;
                    Minuto_MV = Sugerencia_Minuto_Final;
                    break;
                case 3:
                    Mes_MV = Sugerencia_Mes_Final;
                    Dia_MV = Sugerencia_Dia_Final;
                    break;
            }

            RefreshShadowMask();
        }

        public ICommand Comando_Solar_DSPC_MascaraDeSombreado_Siguiente
        {
            get
            {
                return new RelayCommand(NextShadowMask);
            }
        }

        #endregion

        #endregion

    }
}
