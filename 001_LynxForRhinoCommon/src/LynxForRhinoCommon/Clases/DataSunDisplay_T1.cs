namespace LynxForRhinoCommon.Clases
{
    /// <summary>
    /// Values that the analysis panel's sliders and texts are bound to.
    /// </summary>
    public class DataSunDisplay_T1
    {
        public double Minimum { get; set; }
        public double Maximum { get; set; }
        public double mValue1 { get; set; }
        public double mValue2 { get; set; }
        public double mValue3 { get; set; }
        public double LayerTransparency { get; set; }
    }
}
