/*
 * Draws the coordinate grid, the two axes and their number labels onto a Graphics surface for a
 * plot about 240 pixels wide. drawStaticGrid places lines at a fixed value step out from the
 * origin pixel. drawDynamicGrid instead uses a fixed pixel step and can also handle an origin that
 * lies outside the visible area. Both methods share the font, the colours and the rounding
 * precision held by the instance, and they finish by drawing the axes, arrowheads and the "x", "y"
 * and "0" labels. The warning text used by enoughStGridDistance lives in static fields, which
 * ChangeLanguage fills from the language string table each time a Grid is constructed.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ProbaSQL;

namespace CalcGraph
{
    public class Grid
    {
        /// <summary>
        /// Font used for every label that both draw methods write.
        /// </summary>
        private Font fnt;

        /// <summary>
        /// Number of decimal places passed to Math.Round, both for the origin's pixel position and
        /// for the labels in drawDynamicGrid.
        /// </summary>
        private int accuracy;            //odrejuje koliko predhodne decimale se vidjaju na obelezevanju Grida na koordinatnom sistemu
        //vidljive decimale su i markirane na grafiku.

        double scaleX;
        /// <summary>
        /// Last scale factors passed to drawStaticGrid; they are stored on each call but are not
        /// read by the drawing code.
        /// </summary>
        double scaleY;

        /// <summary>
        /// Default scheme: white axes and text on a black background with dark grey grid lines.
        /// </summary>
        Color xyClr = Color.White;
        Color textClr = Color.White;
        Color backGr = Color.Black;
        Color gridClr = Color.DarkGray;

        /// <summary>
        /// Shared by every instance and by the static enoughStGridDistance; ChangeLanguage
        /// overwrites them, so the most recent Grid constructed decides the language.
        /// </summary>
        private static string mWarning;
        private static string mesB1 = "The Grid's step is too small.";

        int minDistance = 24; //minimalno rastojanje izmedu iscrtanih stepenica na mreze koordinatnog sistema

        /// <summary>
        /// accuracy sets how many decimals are kept when the origin position and the labels are
        /// rounded; the constructor then loads the localized warning text at once.
        /// </summary>
        public Grid(int accuracy, Font fnt)
        {
            this.accuracy = accuracy;
            this.fnt = fnt;
            ChangeLanguage();
        }
        public Font Fnt 
	    {
            get { return fnt; }
            set { fnt = value; }
	    }
        public Color XYClr
        {
            get { return xyClr; }
            set { xyClr = value; }
        }
        /// <summary>
        /// Setting the background also picks a contrasting text colour: white on black, and black
        /// on any other colour. Set TextClr afterwards to override that choice.
        /// </summary>
        public Color BackGr
        {
            get { return backGr; }
            set 
            {
                backGr = value; 
                if(value == Color.Black)
                    textClr = Color.White; 
                else 
                    textClr = Color.Black; 
            }
        }
        public Color GridClr
        {
            get { return gridClr; }
            set { gridClr = value; }
        }
        public Color TextClr
        {
            get { return textClr; }
            set { textClr = value; }
        }
        //iscrtavanje mreze tj grida
        //koordSys: koordinatni sistem za iscrtavanje, stepBackX,stepBackY: width i heigt odnos u px ka vrednostima u o.s.,
        //gridOn: boolean za crtanje Grida ili ne,xStepGrid,yStepGrid: razmak izmedu linija na mrezi u value-ima a ne u px-u,
        //firstValueX,firstValueY: startne value vrednosti (center o.s.), minStepX,minStepY: svaki otkucaj koji predstavlja jedinicu razmaka izmedu ticka u value-ima,
        //scaleX,scaleY: skalirni faktor za prikaz velikih i malih brojev
        public void drawStaticGrid(Graphics koordSys, double xFirst, double yFirst, double stepBackX, double stepBackY, bool gridOn, double gridStep, double firstValueX, double firstValueY, double stepX, double stepY, double scaleX, double scaleY)
        {
            
            //tekuce vrednosti scale faktora
            this.scaleX = scaleX;
            this.scaleY = scaleY;
            // Converts the value step into a pixel step and truncates it, for example gridStep 0.5
            // with 30 px per unit gives 15 px between lines.
            int gridX = (int)(gridStep * stepBackX);
            int gridY = (int)(gridStep * stepBackY);
            int xDraw = 0;
            int yDraw = 0;
            //za koliko iznad/ispod zero na osi ima iscrtavanja
            xDraw = (int)Math.Round(xFirst, accuracy);
            // Origin in pixels, rounded and then truncated to an int; every grid line is measured
            // from this point.
            yDraw = (int)Math.Round(yFirst, accuracy);
            Brush b = new SolidBrush(TextClr);



            //GRID on
            if (gridOn)
            {

                //za svaki broj na x petlja crta
                for (int i = 0; ; i++)
                {
                    // The loop ends only when the lines on both sides have left the 0..240 range.
                    // With the origin at 120 and a 30 px step, i runs 0..4, drawing lines from 0
                    // to 240, and stops at i = 5, where the lines would fall at -30 and 270.
                    if (xDraw - i * gridX < 0 && xDraw + i * gridX > 240)
                    {
                        break;
                    }
                    //za negativno
                    koordSys.DrawLine(new Pen(gridClr), xDraw - i * gridX, 0, xDraw - i * gridX, 340);
                    // Lines left of the origin are labelled with negative multiples of gridStep
                    // and lines to the right with positive ones. All x labels sit in the row at y
                    // 232.
                    double k = (-1) * i * gridStep;
                    koordSys.DrawString(k.ToString(Globals.NFI), fnt, b, xDraw - i * gridX, 232f);

                    //za pozitivno    
                    koordSys.DrawLine(new Pen(gridClr), xDraw + i * gridX, 0, xDraw + i * gridX, 340);
                    double j = i * gridStep;
                    koordSys.DrawString(j.ToString(Globals.NFI), fnt, b, xDraw + i * gridX, 232f);
                }
                //za svaki broj na y petlja crta
                for (int j = 0; ; j++)
                {
                    // Same stopping rule as for x. Above the origin the labels are positive
                    // because pixel y grows downward, and below it they are negative.
                    if (yDraw - j * gridY < 0 && yDraw + j * gridY > 240)
                    {
                        break;
                    }
                    //na gore (pozitivna)
                    koordSys.DrawLine(new Pen(gridClr), 0, yDraw - j * gridY, 240, yDraw - j * gridY);
                    double k = j * gridStep;
                    koordSys.DrawString(k.ToString(Globals.NFI), fnt, b, 1f, yDraw - j * gridY);
                    //na dole (negativna)
                    koordSys.DrawLine(new Pen(gridClr), 0, yDraw + j * gridY, 240, yDraw + j * gridY);
                    double i = (-1) * j * gridStep;
                    koordSys.DrawString(i.ToString(Globals.NFI), fnt, b, 1f, yDraw + j * gridY);
                }

            }



            //osa x
            koordSys.DrawLine(new Pen(xyClr), (int)xFirst, 0, (int)xFirst, 340);
            // The axes are drawn last so that they lie on top of the grid. The line through xFirst
            // is vertical, the line through yFirst is horizontal, and the arrowheads sit at the
            // right end (x = 240) and the top (y = 0).
            koordSys.DrawString("x", fnt, b, 236f, ((int)yFirst) - 14);
            koordSys.DrawLine(new Pen(xyClr), 240, (int)yFirst, (240 - 5), (int)yFirst - 3);
            koordSys.DrawLine(new Pen(xyClr), 240, (int)yFirst, (240 - 5), (int)yFirst + 3);
            // osa y
            koordSys.DrawLine(new Pen(xyClr), 0, (int)yFirst, 240, ((int)yFirst));
            koordSys.DrawString("y", fnt, b, ((int)xFirst) + 6, 0f);
            koordSys.DrawLine(new Pen(xyClr), (int)xFirst, 0, (int)xFirst - 3, 5);
            koordSys.DrawLine(new Pen(xyClr), (int)xFirst, 0, (int)xFirst + 3, 5);
            //0
            koordSys.DrawString("0", fnt, b, (int)xFirst + 5, ((int)yFirst) + 1);
        }


        /// <summary>
        /// Checks that the value step, turned into pixels, leaves room between lines; for example
        /// 0.5 × 30 gives 15 px and is rejected. The caption and text are the static strings loaded
        /// by ChangeLanguage.
        /// </summary>
        public static bool enoughStGridDistance(double pxlGridStepX, double pxlGridStepY, double stepBackX, double stepBackY)
        {
            //distanca povezana sa pixelima
            int gridX = (int)(pxlGridStepX * stepBackX);
            int gridY = (int)(pxlGridStepY * stepBackY);
            // Both directions must reach 20 px; failing in only one of them is enough to show the
            // warning and return false.
            if (gridX < 20 || gridY < 20)
            {
                MessageBox.Show(mesB1, mWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return false;
            }
            return true;
        }


        //iscrtavanje mreze tj grida
        //koordSys: koordinatni sistem za iscrtavanje,
        //stepBackX,stepBackY: width i heigt odnos u px ka vrednostima u o.s.,
        //gridOn: boolean za crtanje Grida ili ne,
        //xStepGrid,yStepGrid: razmak izmedu linija na mrezi u value-ima a ne u px-u,
        //firstValueX,firstValueY: startne value vrednosti (center o.s.),
        //minStepX,minStepY: svaki otkucaj koji predstavlja jedinicu razmaka izmedu ticka u value-ima,
        //scaleX,scaleY: skalirni faktor za prikaz velikih i malih brojev
        public void drawDynamicGrid(Graphics koordSys, double xFirstPxl, double yFirstPxl, int dinamicStepGrid, double stepBackX, double stepBackY, bool gridOn, double lastValueX, double lastValueY, double firstValueX, double firstValueY, double stepX, double stepY)
        {
            //duplo zakruzivanje
            double xFirst = Math.Round(xFirstPxl, accuracy);
            // These rounded copies are moved by the search loops below; the axes at the end use
            // the original xFirstPxl and yFirstPxl values instead.
            double yFirst = Math.Round(yFirstPxl, accuracy);

            int xDraw = 0;
            int yDraw = 0;
            Brush b = new SolidBrush(textClr);

            //GRID on
            if (gridOn)
            {
                //iscrtavanje linija za y osu
                if (yFirst < 0)
                {
                    // Origin above the area: step downward one grid step at a time until the
                    // position reaches 0 or more, counting the steps in i. That count sets where
                    // the first visible line goes.
                    for (int i = 0; ; )
                    {
                        if (yFirst >= 0)
                        {
                            // Pixel offset of the first visible line, found from the first visible
                            // value times pixels per unit, less the i grid steps that the loop
                            // walked.
                            yDraw = (int)(Math.Abs(firstValueY * stepBackY) - Math.Abs(i * dinamicStepGrid));
                            for (int k = 0; k < 10; k++)
                            {
                                koordSys.DrawLine(new Pen(gridClr), 0, (Math.Abs(yDraw) + k * dinamicStepGrid), 340, (Math.Abs(yDraw) + k * dinamicStepGrid));
                                int t = k;
                                // When yDraw is negative, the label index is moved back by one, so
                                // each label is written one grid step above the line that produced
                                // it.
                                if (yDraw < 0)
                                    t = k - 1;
                                // Label value is the first visible value minus the pixel distance
                                // from the top converted back to units through stepY, then rounded
                                // to accuracy decimals.
                                double number = Math.Round(firstValueY - Math.Abs(((t * dinamicStepGrid + Math.Abs(yDraw)) * stepY)), accuracy);
                                koordSys.DrawString(number.ToString(Globals.NFI), fnt, b, 1f, (Math.Abs(yDraw) + t * dinamicStepGrid));
                            }
                            break;
                        }
                        yFirst += dinamicStepGrid;
                        i++;
                    }
                }
                else if (yFirst > 240)
                {
                    // Origin below the area: the position is stepped upward until it becomes
                    // negative, and the same ten-line drawing as above is then used.
                    for (int i = 0; ; )
                    {
                        if (yFirst < 0)
                        {
                            yDraw = (int)(Math.Abs(firstValueY * stepBackY) - Math.Abs(i * dinamicStepGrid));
                            for (int k = 0; k < 10; k++)
                            {
                                koordSys.DrawLine(new Pen(gridClr), 0, (Math.Abs(yDraw) + k * dinamicStepGrid), 340, (Math.Abs(yDraw) + k * dinamicStepGrid));
                                int t = k;
                                if (yDraw < 0)
                                    t = k - 1;
                                double number = Math.Round(firstValueY - Math.Abs(((t * dinamicStepGrid + Math.Abs(yDraw)) * stepY)), accuracy);
                                koordSys.DrawString(number.ToString(Globals.NFI), fnt, b, 1f, (Math.Abs(yDraw) + t * dinamicStepGrid));
                            }
                            break;
                        }
                        yFirst -= dinamicStepGrid;
                        i++;
                    }
                }
                else
                {
                    //20 grid-ova od centra koordinate dobijaju jedinicu razmaka
                    for (int i = 0; i < 10; i++)
                    {
                        koordSys.DrawLine(new Pen(gridClr), 0, (int)(yFirst - i * dinamicStepGrid), 240, (int)(yFirst - i * dinamicStepGrid));
                        double number = i * dinamicStepGrid * stepY;
                        koordSys.DrawString(number.ToString(Globals.NFI), fnt, b, 1f, (int)(yFirst - i * dinamicStepGrid));
                        koordSys.DrawLine(new Pen(gridClr), 0, (int)(yFirst + i * dinamicStepGrid), 240, (int)(yFirst + i * dinamicStepGrid));
                        // Negative labels are drawn only above pixel 228, which keeps them out of
                        // the bottom band where the x labels are written at y 232.
                        if ((int)(yFirst + i * dinamicStepGrid) < 228)
                        {
                            number = (-1) * i * dinamicStepGrid * stepY;
                            koordSys.DrawString(number.ToString(Globals.NFI), fnt, b, 1f, (int)(yFirst + i * dinamicStepGrid));
                        }
                    }
                }
                //iscrtavanje linija za x osu - labele redova
                if (xFirst < 0)
                {

                    // Horizontal counterpart of the y search: the origin is left of the area, so
                    // it is moved right one grid step at a time until it reaches 0 or more.
                    for (int i = 0; ; )
                    {
                        if (xFirst >= 0)
                        {
                            xDraw = (int)(Math.Abs(firstValueX * stepBackX) - Math.Abs(i * dinamicStepGrid));
                            for (int k = 0; k < 10; k++)
                            {
                                koordSys.DrawLine(new Pen(gridClr), (Math.Abs(xDraw) + k * dinamicStepGrid), 0, (Math.Abs(xDraw) + k * dinamicStepGrid), 340);
                                int t = k;
                                if (xDraw < 0)
                                    t = k - 1;
                                // For x the converted distance is added to firstValueX, because
                                // values grow to the right, while for y they grow upward and are
                                // subtracted.
                                double number = Math.Round(firstValueX + Math.Abs(((t * dinamicStepGrid + Math.Abs(xDraw)) * stepX)), accuracy);
                                koordSys.DrawString(number.ToString(Globals.NFI), fnt, b, (Math.Abs(xDraw) + t * dinamicStepGrid), 232f);
                            }
                            break;
                        }
                        xFirst += dinamicStepGrid;
                        i++;
                    }
                }
                else if (xFirst > 240)
                {

                    // Origin right of the area: the position is moved left until it becomes
                    // negative, and ten vertical lines are then drawn from the computed offset.
                    for (int i = 0; ; )
                    {
                        if (xFirst < 0)
                        {
                            xDraw = (int)(Math.Abs(firstValueX * stepBackX) - Math.Abs(i * dinamicStepGrid));
                            for (int k = 0; k < 10; k++)
                            {
                                koordSys.DrawLine(new Pen(gridClr), (Math.Abs(xDraw) + k * dinamicStepGrid), 0, (Math.Abs(xDraw) + k * dinamicStepGrid), 340);
                                int t = k;
                                if (xDraw < 0)
                                    t = k - 1;
                                double number = Math.Round(firstValueX + Math.Abs(((t * dinamicStepGrid + Math.Abs(xDraw)) * stepX)), accuracy);
                                koordSys.DrawString(number.ToString(Globals.NFI), fnt, b, (Math.Abs(xDraw) + t * dinamicStepGrid), 232f);
                            }
                            break;
                        }
                        xFirst -= dinamicStepGrid;
                        i++;                        
                    }
                }
                else
                {
                    //20 grid-ova od centra koordinate dobijaju jedinicu razmaka
                    for (int i = 0; i < 10; i++)
                    {
                        koordSys.DrawLine(new Pen(gridClr), (int)(xFirst - i * dinamicStepGrid), 0, (int)(xFirst - i * dinamicStepGrid), 340);
                        double number = (-1) * i * dinamicStepGrid * stepX;
                        koordSys.DrawString(number.ToString(Globals.NFI), fnt, b, (int)(xFirst - i * dinamicStepGrid), 232f);
                        koordSys.DrawLine(new Pen(gridClr), (int)(xFirst + i * dinamicStepGrid), 0, (int)(xFirst + i * dinamicStepGrid), 340);
                        number = i * dinamicStepGrid * stepX;
                        koordSys.DrawString(number.ToString(Globals.NFI), fnt, b, (int)(xFirst + i * dinamicStepGrid), 232f);
                    }
                }

            }
            //osa x
            koordSys.DrawLine(new Pen(xyClr), (int)xFirstPxl, 0, (int)xFirstPxl, 340);
            // The axes and their labels are placed at the caller's unrounded origin, truncated to
            // whole pixels, so they stay where they are even when the search loops have moved
            // xFirst and yFirst.
            koordSys.DrawString("x", fnt, b, 236f, ((int)yFirstPxl) - 14);
            koordSys.DrawLine(new Pen(xyClr), 240, (int)yFirstPxl, (240 - 5), (int)yFirstPxl - 3);
            koordSys.DrawLine(new Pen(xyClr), 240, (int)yFirstPxl, (240 - 5), (int)yFirstPxl + 3);
            // osa y
            koordSys.DrawLine(new Pen(xyClr), 0, (int)yFirstPxl, 240, ((int)yFirstPxl));
            koordSys.DrawString("y", fnt, b, ((int)xFirstPxl) + 6, 0f);
            koordSys.DrawLine(new Pen(xyClr), (int)xFirstPxl, 0, (int)xFirstPxl - 3, 5);
            koordSys.DrawLine(new Pen(xyClr), (int)xFirstPxl, 0, (int)xFirstPxl + 3, 5);
            //0
            koordSys.DrawString("0", fnt, b, (int)xFirstPxl + 5, ((int)yFirstPxl) + 1);
        }
        /// <summary>
        /// The string table folder is a Languages directory beside the folder that holds the
        /// executable, since GetDirectoryName is applied twice.
        /// </summary>
        public void ChangeLanguage()
        {
            string exepath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            exepath = System.IO.Path.GetDirectoryName(exepath);
            // mesB1 is looked up with this file's key prefix, while the warning caption comes from
            // a separately named key.
            string dir = exepath + @"\Languages\";
            string pref = "G-3-";
            mesB1 = Languages.GetFromStringTable(dir, pref + "mesB1");
            mWarning = Languages.GetFromStringTable(dir, "G-2-mBoxWarning");
        }
    }
}
