using System.Collections.Generic;

namespace LynxCommon
{
    /// <summary>
    /// A request that the plug-in writes as JSON for the desktop app to read.
    /// </summary>
    public class NegocioPlugin
    {
        public string Producto { get; set; }
        public string Version { get; set; }
        public string Comando { get; set; }
        public string Codigo { get; set; }
        public double Norte { get; set; }
        public double Latitud { get; set; }
        public List<List<double>> Puntos { get; set; }
        public List<List<List<List<double>>>> Mallas { get; set; }
        public string Objeto_1 { get; set; }
    }
}
