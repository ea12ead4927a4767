/*
 * Builds WPF shapes for a sun-path chart on a 360 by 180 canvas. Each method asks SolarCalculator
 * for angle lists, turns them into canvas points with SunAngleMapper.ConvertAngles, and wraps the
 * points in shapes made by ShapeBuilder. Colors come from the static fields of Apariencia and are
 * read when a method runs, so an appearance change affects the next call but not shapes already
 * built. Every path is requested from SunPathOverDay twice, with "1" and "2", and both results are
 * drawn with the same style. Some methods return a new canvas, while the Draw methods add children
 * to a canvas the caller passes in.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using DalnoRel.Model.Usuario;

class SunChartBuilder
{
    /// <summary>
    /// La creacion del patron principal de la Trayectoria Solar
    /// </summary>
    /// <param name="latitud">La Latitud del lugar</param>
    /// <param name="paso">Paso en horas entre los puntos de cada curva.</param>
    public Canvas CreateGridCanvas(double latitud, double paso = 0.1)
    {
        //Seteo inicial de los colores para las brushes.
        SolidColorBrush ColorMes = new SolidColorBrush(Apariencia.sunPathMonthColor);
        // Freezing makes the brush read-only, which lets WPF share it among many shapes and use it
        // across threads.
        ColorMes.Freeze();
        SolidColorBrush ColorMarzoSeptiembre = new SolidColorBrush(Apariencia.sunPathMarchSeptemberColor);
        ColorMarzoSeptiembre.Freeze();
        SolidColorBrush ColorJunio = new SolidColorBrush(Apariencia.sunPathJuneColor);
        ColorJunio.Freeze();
        SolidColorBrush ColorDiciembre = new SolidColorBrush(Apariencia.sunPathDecemberColor);
        ColorDiciembre.Freeze();
        SolidColorBrush ColorGrisD = new SolidColorBrush(Apariencia.sunPathHourColor);
        ColorGrisD.Freeze();
        //Grosor de las líneas.
        List<double> Grosor_Lineas_SolCurva = new List<double>
        {
            0.5,
            0.5,
            1,
            0.5,
            0.5,
            1,1
        };
        // Thickness for every hour line in the grid.
        double grosor_punto = 0.1;
        //El grafico principal del Resultado.
        Canvas Grafico = new Canvas
        {
            Width = 360,
            Height = 180,
            ClipToBounds = false
        };
        //Datos de los meses para el patron
        List<double> Diasmeses = new List<double>
        {
            1,
            2,
            3,
            4,
            5,
            6,
            12
        };
        //Colores para cada mes.
        List<Brush> colores_meses = new List<Brush>{
                ColorMes,
                ColorMes,
                ColorMarzoSeptiembre,
                ColorMes,
                ColorMes,
                ColorJunio,
                ColorDiciembre
            };
        //Variable controladora del número de color.
        int color = 0;
        // El Bucle foreach controla la creacion de los trazos.
        foreach (double Esmes in Diasmeses)
        {
            // Diasmeses, colores_meses and Grosor_Lineas_SolCurva are parallel lists indexed by
            // color. Month 3 takes index 2, giving the March/September color and thickness 1.
            // Month 6 takes index 5 (June), and month 12 takes index 6 (December). Adding a month
            // without extending the other two lists throws ArgumentOutOfRangeException.
            int Val_Mes = (int)Esmes;
            // A new calculator is created for each month, and every curve is computed for day 21.
            SolarCalculator Posiciones = new SolarCalculator();
            var CurvaPuntos = Posiciones.SunPathOverDay(latitud, Val_Mes, 21, paso, "1");
            var CurvaPuntos2 = Posiciones.SunPathOverDay(latitud, Val_Mes, 21, paso, "2");

            List<double> CurvaPuntos3 = SunAngleMapper.ConvertAngles(CurvaPuntos);
            List<double> CurvaPuntos4 = SunAngleMapper.ConvertAngles(CurvaPuntos2);
            Polyline CurvaSolar1 = ShapeBuilder.CreateStyledPolyline(CurvaPuntos3, colores_meses[color], Grosor_Lineas_SolCurva[color]);
            Polyline CurvaSolar2 = ShapeBuilder.CreateStyledPolyline(CurvaPuntos4, colores_meses[color], Grosor_Lineas_SolCurva[color]);
            Grafico.Children.Add(CurvaSolar1);
            Grafico.Children.Add(CurvaSolar2);
            color++;
        }

        //HORAS. SON LAS LINEAS PARALELAS.
        SolarCalculator Horas = new SolarCalculator();
        // The months run 12, 1 through 6, so each hour line joins the same hour across the curves
        // in that order, giving one polyline per hour.
        List<int> MesHora = [12, 1, 2, 3, 4, 5, 6];
        //Las horas de 0 a 12
        {
            List<double> Horasdia = [0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12];
            foreach (double Hora in Horasdia)
            {
                List<double> puntosHora = new List<double>();
                foreach (int mes in MesHora)
                {
                    // Each month adds one pair (element 0, then element 1), so ConvertAngles sees
                    // alternating values. SunPositionByHour is called twice with identical
                    // arguments to get them.
                    puntosHora.Add(Horas.SunPositionByHour(latitud, mes, 21, Hora)[0]);
                    puntosHora.Add(Horas.SunPositionByHour(latitud, mes, 21, Hora)[1]);
                }
                List<double> puntosGraficar = SunAngleMapper.ConvertAngles(puntosHora);
                Polyline HorasSolar = ShapeBuilder.CreateStyledPolyline(puntosGraficar, ColorGrisD, grosor_punto);
                Grafico.Children.Add(HorasSolar);
            }
        }
        //Las horas de 12 a 23
        {
            // Starts at 12.00001 rather than 12, so this block's first line is computed just past
            // noon instead of repeating the 12 drawn by the previous block.
            List<double> Horasdia = new List<double>
            {
                12.00001, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23
            };
            foreach (double Hora in Horasdia)
            {
                List<double> puntosHora = new List<double>();
                foreach (int mes in MesHora)
                {
                    puntosHora.Add(Horas.SunPositionByHour(latitud, mes, 21, Hora)[0]);
                    puntosHora.Add(Horas.SunPositionByHour(latitud, mes, 21, Hora)[1]);
                }
                List<double> puntosGraficar = SunAngleMapper.ConvertAngles(puntosHora);
                Polyline HorasSolar = ShapeBuilder.CreateStyledPolyline(puntosGraficar, ColorGrisD, grosor_punto);
                Grafico.Children.Add(HorasSolar);

            }
        }
        //Etiquetas de cada hora sobre las curvas del 21 de Enero y del 21 de Mayo
        {
            // Hour labels are placed only on the January 21 and May 21 curves.
            List<int> MesEtiqueta = new List<int>
            {
                1,5
            };
            List<double> Horasdia = new List<double>
            {
                0,1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,17,18,19,20,21,22,23
            };
            foreach (int mes in MesEtiqueta)
            {
                foreach (double hora in Horasdia)
                {
                    int hor = (int)hora;
                    SolarCalculator Horas3 = new SolarCalculator();
                    // The whole result is converted, and only its first pair positions the label.
                    List<double> puntosHora = Horas3.SunPositionByHour(latitud, mes, 21, hor);
                    List<double> puntosGraficar = SunAngleMapper.ConvertAngles(puntosHora);
                    TextBlock Horariotext = new TextBlock();
                    Horariotext.Text = (hor).ToString();
                    Horariotext.Foreground = ColorGrisD;
                    // A fixed size; the tag font size setting in Apariencia is not read here.
                    Horariotext.FontSize = 4;
                    Grafico.Children.Add(Horariotext);
                    // SetLeft and SetTop place the label's top-left corner at the point, so the
                    // text sits to the right of and below the curve position.
                    System.Windows.Controls.Canvas.SetLeft(Horariotext, puntosGraficar[0]);
                    System.Windows.Controls.Canvas.SetTop(Horariotext, puntosGraficar[1]);
                }

            }
        }
        return Grafico;
    }

    /// <summary>
    /// Dibuja la curva solar del dia con una linea discontinua.
    /// </summary>
    public Canvas CreateSunPathCanvas(double latitud, int mes, int dia, double paso = 0.1)
    {
        // Unlike the grid, this canvas clips, so any part of the wide dashed line that falls
        // outside 360 by 180 is cut off.
        Canvas Grafico = new Canvas
        {
            Width = 360,
            Height = 180,
            ClipToBounds = true
        };
        Brush ColorVerdeSolarClaro = new SolidColorBrush(Apariencia.interactiveSunPathColor);
        ColorVerdeSolarClaro.Freeze();
        double Grosor_Linea = 5;
        string Dasharray = "2,2";
        SolarCalculator CurvaCoordenadas = new SolarCalculator();
        var CurvaPuntos = CurvaCoordenadas.SunPathOverDay(latitud, mes, dia, paso, "1");
        var CurvaPuntos2 = CurvaCoordenadas.SunPathOverDay(latitud, mes, dia, paso, "2");
        List<double> CurvaPuntos3 = SunAngleMapper.ConvertAngles(CurvaPuntos);
        List<double> CurvaPuntos4 = SunAngleMapper.ConvertAngles(CurvaPuntos2);
        Polyline CurvaSolar1 = ShapeBuilder.CreateDashedPolyline(CurvaPuntos3, ColorVerdeSolarClaro, Grosor_Linea, Dasharray);
        Polyline CurvaSolar2 = ShapeBuilder.CreateDashedPolyline(CurvaPuntos4, ColorVerdeSolarClaro, Grosor_Linea, Dasharray);
        Grafico.Children.Add(CurvaSolar1);
        Grafico.Children.Add(CurvaSolar2);
        return Grafico;
    }

    /// <summary>
    /// Esto demarca el dia y la posicion del sol a la hora dada en la grafica
    /// </summary>
    /// <param name="latitud">La Latitud del lugar</param>
    public Canvas CreateSunPathCanvasWithMarker(double latitud, int mes, int dia, int hora, int minutos, double paso = 0.1)
    {
        //los Datos necesarios para la creacion de las lineas
        Canvas Grafico = new Canvas
        {
            Width = 360,
            Height = 180,
            ClipToBounds = true
        };
        Brush ColorVerdeSolarClaro = new SolidColorBrush(Apariencia.interactiveSunPathColor);
        ColorVerdeSolarClaro.Freeze();
        double Grosor_Linea = 0.6;
        string Dasharray = "1,1";
        SolarCalculator CurvaCoordenadas = new SolarCalculator();
        //Coordenadas Actualizadas para crear las curvas.
        var CurvaPuntos = CurvaCoordenadas.SunPathOverDay(latitud, mes, dia, paso, "1");
        var CurvaPuntos2 = CurvaCoordenadas.SunPathOverDay(latitud, mes, dia, paso, "2");

        //Las Lineas ahora se dibujan.
        List<double> CurvaPuntos3 = SunAngleMapper.ConvertAngles(CurvaPuntos);
        List<double> CurvaPuntos4 = SunAngleMapper.ConvertAngles(CurvaPuntos2);
        Polyline CurvaSolar1 = ShapeBuilder.CreateDashedPolyline(CurvaPuntos3, ColorVerdeSolarClaro, Grosor_Linea, Dasharray);
        Polyline CurvaSolar2 = ShapeBuilder.CreateDashedPolyline(CurvaPuntos4, ColorVerdeSolarClaro, Grosor_Linea, Dasharray);
        Grafico.Children.Add(CurvaSolar1);
        Grafico.Children.Add(CurvaSolar2);
        // La posicion se crea para marcar la hora dada
        List<double> PuntoGraficar = SunAngleMapper.ConvertAngles(CurvaCoordenadas.SunPositionAtTime(latitud, mes, dia, hora, minutos));
        Ellipse HoraSolarI = ShapeBuilder.CreateCircle(3, ColorVerdeSolarClaro);
        // Shifts the top-left corner back by half of the 3 passed to CreateCircle. For example, a
        // point at (150, 60) puts the corner at (148.5, 58.5).
        System.Windows.Controls.Canvas.SetLeft(HoraSolarI, PuntoGraficar[0] - 1.5);
        System.Windows.Controls.Canvas.SetTop(HoraSolarI, PuntoGraficar[1] - 1.5);
        Grafico.Children.Add(HoraSolarI);
        return Grafico;
    }
    /// <summary>
    /// Se grafica la linea interactiva de la curva solar del dia.
    /// </summary>
    public void DrawPathLines(double latitud, int mes, int dia, Canvas Grafico, double paso = 0.1)
    {
        // Adds to the caller's canvas instead of creating one. Repeated calls keep adding lines,
        // and nothing here removes earlier ones.
        Brush ColorVerdeSolarClaro = new SolidColorBrush(Apariencia.interactiveSunPathColor);
        ColorVerdeSolarClaro.Freeze();
        double Grosor_Linea_CurvaSolar = 1;
        SolarCalculator CurvaCoordenadas = new SolarCalculator();
        //Coordenandas Actualizadas para crear las curvas.
        var CurvaPuntos = CurvaCoordenadas.SunPathOverDay(latitud, mes, dia, paso, "1");
        var CurvaPuntos2 = CurvaCoordenadas.SunPathOverDay(latitud, mes, dia, paso, "2");
        //Las Lineas ahora se dibujan.
        List<double> CurvaPuntos3 = SunAngleMapper.ConvertAngles(CurvaPuntos);
        List<double> CurvaPuntos4 = SunAngleMapper.ConvertAngles(CurvaPuntos2);
        Polyline CurvaSolar1 = ShapeBuilder.CreateStyledPolyline(CurvaPuntos3, ColorVerdeSolarClaro, Grosor_Linea_CurvaSolar);
        Polyline CurvaSolar2 = ShapeBuilder.CreateStyledPolyline(CurvaPuntos4, ColorVerdeSolarClaro, Grosor_Linea_CurvaSolar);
        Grafico.Children.Add(CurvaSolar1);
        Grafico.Children.Add(CurvaSolar2);
    }

    /// <summary>
    /// Grafica la posicion del sol a la hora pedida.
    /// </summary>
    public void DrawPositionMarker(double latitud, int mes, int dia, int hora, int minutos, Canvas Grafico)
    {
        Brush ColorVerdeSolarClaro = new SolidColorBrush(Apariencia.interactiveSunPathColor);
        ColorVerdeSolarClaro.Freeze();
        // La posicion se crea para marcar la hora
        SolarCalculator horacoord = new SolarCalculator();
        var horacoordenadas = SunAngleMapper.ConvertAngles
            (horacoord.SunPositionAtTime(latitud, mes, dia, hora, minutos));
        // Size 4 with an offset of 2 applies the same half-size shift as the marker method above.
        Ellipse HoraSolarI = ShapeBuilder.CreateCircle(4, ColorVerdeSolarClaro);
        System.Windows.Controls.Canvas.SetLeft(HoraSolarI, horacoordenadas[0] - 2);
        System.Windows.Controls.Canvas.SetTop(HoraSolarI, horacoordenadas[1] - 2);
        Grafico.Children.Add(HoraSolarI);
    }

    /// <summary>
    /// Grafica las lineas de la mañana y de la tarde.
    /// </summary>
    public List<Polyline> CreateDayPolylines
        (double latitud,
         int mes,
         int dia,
         int hora,
         int minutos,
         int horaFinal,
         int minutosFinal,
         double paso = 0.1,
         double Grosor_Linea_Inclinacion = 1)
    {
        // The color is fixed to DarkCyan here and does not come from Apariencia.
        Brush ColorInclinarAngulosSol = new SolidColorBrush(Colors.DarkCyan);
        ColorInclinarAngulosSol.Freeze();
        SolarCalculator canvasSolarAngulos = new SolarCalculator();
        // The calculator is given a fixed step of 0.01667, close to 1/60, as written here.
        var angulos = canvasSolarAngulos.MorningAndAfternoonPaths(latitud, mes, dia, hora, minutos, horaFinal, minutosFinal, 0.01667);
        //Ahora se grafica con esos puntos
        var angulosalfa = SunAngleMapper.ConvertAngles(angulos.Item1);
        var angulosbeta = SunAngleMapper.ConvertAngles(angulos.Item2);
        List<Polyline> returnlineas = new List<Polyline>();
        // Item1 and Item2 are each turned into a line only when non-empty, so the returned list
        // holds zero, one or two polylines.
        if (angulos.Item1.Count != 0)
        {
            Polyline LineaInclinar1 = ShapeBuilder.CreateStyledPolyline(angulosalfa, ColorInclinarAngulosSol, Grosor_Linea_Inclinacion);
            // A null from CreateStyledPolyline is skipped rather than added.
            if (LineaInclinar1 != null)
            {
                returnlineas.Add(LineaInclinar1);
            }
        }
        if (angulos.Item2.Count != 0)
        {
            Polyline LineaInclinar2 = ShapeBuilder.CreateStyledPolyline(angulosbeta, ColorInclinarAngulosSol, Grosor_Linea_Inclinacion);
            if (LineaInclinar2 != null)
            {
                returnlineas.Add(LineaInclinar2);
            }
        }
        return returnlineas;
    } 

    /// <summary>
    /// Grafica la trayectoria de varios dias como una sola linea.
    /// </summary>
    public Polyline CreateDayPolyline
        (double latitud,
         int mes,
         int dia,
         int mesFinal,
         int diaFinal,
         int hora,
         int minutos,
         double paso = 0.1,
         double Grosor_Linea_Inclinacion = 1)
    {
        Brush ColorInclinarAngulosSol = new SolidColorBrush(Colors.DarkCyan);
        ColorInclinarAngulosSol.Freeze();
        SolarCalculator canvasSolarAngulos = new SolarCalculator();
        // Asks for one path spanning from mes/dia to mesFinal/diaFinal at hora:minutos, using a
        // fixed step of 0.1.
        var angulos = canvasSolarAngulos.SunPathOverDays(latitud, mes, dia, mesFinal, diaFinal, hora, minutos, 0.1);
        // Returns null when there are no values, so callers must check for null before adding the
        // result to a canvas.
        if (angulos.Count == 0) {
            return null;
        }
        //se crea el nuevo polyline a partir de los Puntos obtenidos.
        return ShapeBuilder.CreateStyledPolyline(SunAngleMapper.ConvertAngles(angulos), ColorInclinarAngulosSol, Grosor_Linea_Inclinacion);
    }
}
