using System;
using System.Windows.Forms;
using System.Drawing;

using OpenGL4NET;

namespace Semestralka
{
    /**
     * Hlavni trida projektu
     * Kreslici a pocitajici program
     */
    class Window : Form
    {
        
        bool fullScrean = true; /// Zobrazeni na celou obrazovku
        RenderingContext rendContext; /// Rendrovaci kontext
        uint[] texture = new uint[2]; /// Textury

        float velikostPostavy = 1.85f; /// Velikost postavy
        bool walk = true;             /// Chuze = true, let = false
        float step = 1f; /// Rychlost Pohybu
        double rad = Math.PI / 180;
        double pi2 = Math.PI / 2;
        float rychlostChuze =  3f; /// Rychlost Pohybu

        Planet sun; /// Vykreslovana hvezda
        public float[] LightAmbient1 = { 0.5f, 0.5f, 0.5f, 1.0f };
        public float[] LightDiffuse1 = { 1.0f, 1.0f, 1.0f, 1.0f };

        float sunAngle = 0; /// Zatim natoceni slunce
        float sunR = 300f; /// Vzdalenost od planety
        /// <summary>
        /// DateTime ticks are 100 ns each, so one second is 10,000,000 ticks.
        /// </summary>
        private const float sekunda = 10000000; /// Jedna sekunda = 10 000 000
        float dobaObehu = 120; /// Zatim doba obehu slunce kolem planety

        Ground ground;
        float[][] pole;
        int size;
        int fps = 0; /// Pocet framu za sekundu

        float camAngleOfView = 45.0f; /// Kamera
        float camNear = 0.5f; /// Kamera
        float camFar = 500; /// Kamera

        bool right = false; /// Zatim false
        bool left = false; /// Zatim false
        bool forward = false; /// Zatim false
        bool backward = false; /// Zatim false

        bool invertedMouse; /// Invertovani mysi
        bool showFaces; /// Vykreslovat hrany telesa

        Time time; /// Casovac

        float azimuth = 0;                  /// Horizontalni natoceni                 
        float zenith = 0;                   /// Vertikalni natoceni
        float azimuth_onTime = 0;           /// Horizontalni natoceni urcene podle casu
        float zenith_onTime = 0;            /// Vertikalni natoceni urcene podle casu
        float center = -128;                /// Stred terenu

        float posX_onTime = 0;              /// PosX urcene podle casu
        float posY_onTime = 0;              /// PosY urcene podle casu
        float posZ_onTime = 0;              /// PosZ urcene podle casu
        float pomPosX;              /// pomocna PosX pri kolizi
        float pomPosZ;              /// pomocna PosZ pri kolizi
        float pomPosY;              /// pomocna PosY pri kolizi
        long casAktualni = 0;               /// Aktualni cas
        long casPredchozi = 0;              /// Cas z minuleho kola aplikace
        long casPredSekundou = 0;           /// Cas zjisteny pred nahranim fps
        long mezicasTick;                   /// Mezicas z minuleho kola aplikace v tickach
        float mezicasSec;                   /// Mezicas z minuleho kola aplikace v s
        float uhelSekunda;                  /// Uhel oblouku za sekundu
        float posX = 0;                     /// Pozice v ose X
        float posY = 0;                     /// Pozice v ose Y
        float posZ = 0;                     /// Pozice v ose Z
        float vyska = 0;                    /// Zjistena vyska terenu pod postavou
        double azRad;                       /// Uhel azimuth prepocteny na radiany
        double hoRad;                       /// Uhel zenith prepocteny na radiany

        float blue = 0; /// pomocna promena ovlivnujici obsah modre
        float light = 0; /// pomocna promena ovlivnujici intenzitu svetla

        public float[] LightPosition1; /// Pozice svetla

        /// <summary>
        /// Vstupni bod programu
        /// </summary>
        static void Main(string[] args)
        {
            // The main loop renders a frame and then pumps window messages. It ends when the form
            // is closed.
            Window window = new Window();
            if (!window.init())
            {
                window.destroy();
                return;
            }
            window.Show();
            window.Activate();
            while (window.Created)
            {
                window.render();
                Application.DoEvents();
            }
            window.destroy();
        }

        /// <summary>
        /// Inicializace programu
        /// </summary>
        public bool init()
        {

            /// Nastaveni zobrazeni na celou obrazovku
            if (fullScrean)
            {
                ClientSize = new Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
                this.CenterToScreen();
                WindowState = FormWindowState.Maximized;
                FormBorderStyle = FormBorderStyle.None;
                TopMost = true;
                this.Cursor.Dispose(); /// Zhasne kurzor mysi
                Cursor.Position = new Point(this.Width / 2, this.Height / 2); /// Cursor je ukazovan uprostred obrazovky   
            }

            /// Nastaveni zobrazeni v okne
            else
            {
                ClientSize = new Size(600, 480);
                this.CenterToScreen();
                this.Cursor.Dispose(); /// Zhasne kurzor mysi
                Cursor.Position = new Point(this.Width / 2, this.Height / 2); /// Cursor je ukazovan uprostred obrazovky  
            }

            try
            {
                pole = NactiPole.nactiPole();
                // The 128 samples are spaced 2 units apart, so the map spans 2*128-2 = 254 world
                // units.
                size = (pole.Length * 2) - 2;
                sun = new Planet(50f);
                ground = new Ground(pole);

                rendContext = RenderingContext.CreateContext(this);

                time = new Time();

                // The world is translated by the position, so the coordinates are negative. A
                // value of -128 places the viewer near the middle of the map.
                posX = posZ = center;
                posY = 0;

                invertedMouse = false; /// v normalu je settlena na false => neinvertuje se
                showFaces = true; /// v normalu je settlena na true => vsechny hrany su videt

                // With an orbit of 120 s, the sun turns 3 degrees per second.
                uhelSekunda = (360 / dobaObehu);/// 360 stupnu / dobu( v sec) jednoho celeho kola okolo planety

                gl.ShadeModel(gl.SMOOTH);
                gl.ClearColor(0.0f, 0.0f, 0.0f, 0.0f);
                gl.Clear(gl.COLOR_BUFFER_BIT | gl.DEPTH_BUFFER_BIT);
                gl.ClearDepth(1);
                gl.Enable(gl.DEPTH_TEST);
                gl.DepthFunc(gl.LEQUAL);

                gl.Lightfv(gl.LIGHT1, gl.AMBIENT, LightAmbient1);
                // A w value of 0 makes LIGHT1 a directional light.
                LightPosition1 = new float[] { -center, sunR, -center, 0.0f };
                gl.Enable(gl.LIGHT1);
                gl.Enable(gl.LIGHTING);
                gl.Disable(gl.CULL_FACE);
                gl.MatrixMode(gl.PROJECTION);
                // The aspect ratio is taken from the client size at start-up only.
                gl.LoadMatrixf(Matrix.Perspective(camAngleOfView, (float)ClientSize.Width / ClientSize.Height, camNear, camFar));
                gl.Enable(gl.TEXTURE_2D);

                // Two texture names are generated, and LoadTextures takes a 1-based position into
                // this array.
                gl.GenTextures(2, texture);
                LoadTextures(1,"textura.bmp");
                LoadTextures(2, "sun.bmp");

                /// nastavuje vychozi cas
                casPredchozi = DateTime.Now.Ticks;
                return true;
            }

            catch (Exception e)
            {

                Console.WriteLine(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Nacitani textur
        /// </summary>
        private bool LoadTextures(int position, String textureName)
        {
            ///Nacteni textury a prevraceni
            Bitmap image = null;

            try
            {
                image = new Bitmap(textureName);
            }
            catch (ArgumentException)
            {
                Console.Out.WriteLine("Textura nenalezena!");
            }

            if (image != null)
            {
                // Rotate180FlipX is a vertical flip, which matches GL's bottom-up row order.
                image.RotateFlip(RotateFlipType.Rotate180FlipX);
                System.Drawing.Imaging.BitmapData bitmapdata;
                Rectangle rect = new Rectangle(0, 0, image.Width, image.Height);

                // Format24bppRgb lays out its bytes as B, G, R, which is why the upload uses
                // BGR_EXT.
                bitmapdata = image.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadOnly,
                System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                gl.BindTexture(gl.TEXTURE_2D, texture[position - 1]);
                gl.TexParameteri(gl.TEXTURE_2D, gl.TEXTURE_MAG_FILTER, gl.LINEAR);
                gl.TexParameteri(gl.TEXTURE_2D, gl.TEXTURE_MIN_FILTER, gl.LINEAR);

                gl.TexImage2D(gl.TEXTURE_2D, 0, gl.RGB, image.Width,
                image.Height, 0, gl.BGR_EXT, gl.UNSIGNED_BYTE, bitmapdata.Scan0);

                image.UnlockBits(bitmapdata);
                image.Dispose();
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Vykresleni jednoho framu
        /// </summary>
        public void render()
        {
            casAktualni = DateTime.Now.Ticks;

            ///Vypocet pozice svetla a intenzity v zavislosti na natoceni hvezdy
            if ((sunAngle > 90) && (sunAngle < 270))
            {
                gl.Lightfv(gl.LIGHT1, gl.DIFFUSE, new float[] { 0.0f, 0.0f, 0.0f, 1.0f });
                gl.ClearColor(0.0f, 0.0f, 0.0f, 0.0f);
            }
            else
            {
                // The cosine is 1 at noon and falls to 0 at 90 degrees. For example, at 60 degrees
                // blue is 0.5 and light is 1.0.
                blue = Math.Abs((float)Math.Cos(sunAngle * rad));
                light = blue + 0.5f;
                gl.Lightfv(gl.LIGHT1, gl.DIFFUSE, new float[] { light, light, light, 1.0f });
                gl.ClearColor(0.0f, 0.0f, blue, 0);
            }
            gl.Clear(gl.COLOR_BUFFER_BIT | gl.DEPTH_BUFFER_BIT);
            gl.MatrixMode(gl.MODELVIEW);
            gl.LoadIdentity();

            ///Isntrukce pro vykresleni objektu ve tvaru linek
            if (showFaces)
            {
                gl.PolygonMode(gl.FRONT_AND_BACK, gl.FILL);
            }
            else
            {
                gl.PolygonMode(gl.FRONT_AND_BACK, gl.LINE);
            }

            // OnTime must run before the rotations because it copies the angles and position for
            // this frame and advances the sun.
            OnTime();

            ///Pohled do stran a we strane zenith
            gl.Rotatef(zenith_onTime, 1.0f, 0.0f, 0.0f);
            gl.Rotatef(azimuth_onTime, 0.0f, 1.0f, 0.0f);

            /**
             * Zjisteni aktualnich pozic v zavislosti na stisknutych tlacitek
             */

            Pohyb();

            /// Pozice kamery
            gl.Translatef(posX_onTime, posY_onTime, posZ_onTime);

            /// Zapamatuju si zapaci svetlo kvuli pohybu hvezdy
            
            gl.PushMatrix();

            /// Zapnuti zapely kvuli normalam
            gl.Enable(gl.LIGHTING);
            gl.Normal3f(0, sunAngle, 0);
            gl.Rotatef(sunAngle, 1.0f, 0.0f, 0.0f);
            gl.Lightfv(gl.LIGHT1, gl.POSITION, LightPosition1);
            gl.PopMatrix();

            gl.BindTexture(gl.TEXTURE_2D, texture[0]);
            ground.render();

            // Lighting is turned off so the sun is drawn at full texture colour whatever the time
            // of day.
            gl.Disable(gl.LIGHTING);

            /// Planeta je umistena doprostred
            gl.Translatef(-center, 0, -center);

            /// Rotace hvezdy kolem planety
            gl.Rotatef(sunAngle, 1.0f, 0.0f, 0.0f);

            /// Hvezda je umistena do velke vzdalenosti
            gl.Translatef(0, sunR, 0);

            gl.BindTexture(gl.TEXTURE_2D, texture[1]);
            sun.render();

            rendContext.SwapBuffers();
        }


        /**
         * Funkce OnTime slouzi mi k tomu, aby se mi cely pohyb provadel ve stejnou dobu
         * Zatimco pri sebemensich lagech se mi to lisilo
         */
        public void OnTime()
        {
            // This is the elapsed time since the previous frame, so movement and the sun's motion
            // depend on time rather than on frame rate.
            mezicasTick = casAktualni - casPredchozi; ///ziskani mezicasu z minuleho kola v tickach. 
            mezicasSec = mezicasTick / sekunda; ///prevod na s;

            //znehybni zachytavani pohybu v azimutu a zenitu, dokud neprobehne kolo
            azimuth_onTime = azimuth;
            zenith_onTime = zenith;
            posX_onTime = posX;
            posY_onTime = posY;
            posZ_onTime = posZ;

            sunAngle += mezicasSec * uhelSekunda; /// vypocet natoceni hvezdy
            // Wrapping keeps sunAngle in 0-360 so the day and night test above still works.
            sunAngle %= 360;

            // This is the distance covered this frame: 0.02 s * 3 gives 0.06 units.
            step = mezicasSec * rychlostChuze; /// vypocet poctu jednotek ktere postava urazi za jedno kolo

            fps++;

            // The frame counter restarts once more than one second has passed.
            if (casAktualni - casPredSekundou > sekunda)
            {
                fps = 0;
                casPredSekundou = casAktualni;
            }

            casPredchozi = casAktualni; /// nastaveni casu pro dalsi kolo

        }

        /**
         * Funkce Pohyb slouzi k predpovedi pohybu
         * Pokud na mape bude nejaky terenni nepohodli
         * Hrac se nebude moct pohnout
         */
        public void Pohyb()
        {
            int a, b;
            float c, d, e, j, k, l;
            azRad = azimuth * rad; ///azimuth prepocteny na radiany
            hoRad = zenith * rad; ///zenith prepocteny na radiany
            pomPosX = posX;
            pomPosZ = posZ;
            pomPosY = posY;
            /// rotace okolo svoji osy
            if ((forward && left) || (forward && right) || (backward && left) || (backward && right))
            {
                if (forward && left)
                {
                    pomPosX += step * (float)Math.Cos(azRad + pi2 / 2);
                    pomPosZ += step * (float)Math.Sin(azRad + pi2 / 2);
                    pomPosY += step * (float)Math.Sin(hoRad);
                }
                if (forward && right)
                {
                    pomPosX -= step * (float)Math.Cos(azRad - pi2 / 2);
                    pomPosZ -= step * (float)Math.Sin(azRad - pi2 / 2);
                    pomPosY -= step * (float)Math.Sin(hoRad);
                }
                if (backward && left)
                {
                    pomPosX += step * (float)Math.Cos(azRad - pi2 / 2);
                    pomPosZ += step * (float)Math.Sin(azRad - pi2 / 2);
                    pomPosY += step * (float)Math.Sin(hoRad);
                }
                if (backward && right)
                {
                    pomPosX -= step * (float)Math.Cos(azRad + pi2 / 2);
                    pomPosZ -= step * (float)Math.Sin(azRad + pi2 / 2);
                    pomPosY -= step * (float)Math.Sin(hoRad);
                }
            }
            else
            {

                if (forward)
                {
                    pomPosX += step * (float)Math.Cos(azRad + pi2);
                    pomPosZ += step * (float)Math.Sin(azRad + pi2);
                    pomPosY += step * (float)Math.Sin(hoRad);
                }
                if (backward)
                {
                    pomPosX -= step * (float)Math.Cos(azRad + pi2);
                    pomPosZ -= step * (float)Math.Sin(azRad + pi2);
                    pomPosY -= step * (float)Math.Sin(hoRad);
                }
                if (left)
                {
                    pomPosX += step * (float)Math.Cos(azRad);
                    pomPosZ += step * (float)Math.Sin(azRad);
                }
                if (right)
                {
                    pomPosX -= step * (float)Math.Cos(azRad);
                    pomPosZ -= step * (float)Math.Sin(azRad);
                }
            }

            // A move is accepted only while X and Z stay inside (-size, 0). Otherwise the position
            // stays as it was.
            if ((pomPosX < 0) && (pomPosX > (-size)) && (pomPosZ < 0) && (pomPosZ > (-size)))
            {
                posX = pomPosX;
                posZ = pomPosZ;
                posY = pomPosY;

                /// Chuze po Y souradnici
                if (walk)
                {
                    // Finds the index of the 2-unit cell under the player, so that a+1 and b+1
                    // still fall inside the map.
                    a = getPositionInField(posX);
                    b = getPositionInField(posZ);
                    /// Cim je navleven blize, tim je hodnota vetsi
                     c = pole[b][a];
                    d = pole[b][a + 1];
                    e = pole[b + 1][a];
                    j = pole[b + 1][a + 1];

                     // k and l are the player's offsets inside the cell, each in the range 0-2.
                     k = -posX - (2 * a);
                     l = -posZ - (2 * b);
                    // This is bilinear interpolation. The weights divided by 4 add up to 1, so at
                    // k = l = 1 the result is the average of the four corners.
                    vyska = (c / 4) * (2 - k) * (2 - l) + (d / 4) * k * (2 - l) + (e / 4) * (2 - k) * l + (j / 4) * k * l;
                    // Y is negated because the world is translated by the position, and the figure
                    // height raises the eye above the ground.
                    posY = -vyska - velikostPostavy;
                }
            }
        }

        /**
         * Funkce ktera pocita pozici v teren
         * Pricemz indexace v terenu je jednodussi
         */
        private int getPositionInField(float position)
        {
            int a;
            int b;
            // Negates the position and halves it, rounding down: -7.3 becomes 7 and then 3. Both
            // branches return floor(a/2) for a ≥ 0.
            a = (int)-position;
            if ((a % 2) != 0)
            {
                b = (a - 1) / 2;
                a = b;
            }
            else
            {
                b = (a / 2);
                a = b;
            }
            return b;
        }

        /**
         * Funkce ktera vraci vsechny zmacknute tlacitka a spusti dalsi nektere funkci
         * ESC je pro vypnuti okna
         * U je pro zprahledneni hvezdy a mrizi terenu
         * R je pro zneu vycentrovani hrace
         * A,W,S,D,Sipka vlevo a vpravo - pohne hracem
         */
        protected override void OnKeyDown(KeyEventArgs e)
        {
            Keys stisknutaKlavesa = e.KeyCode;

            switch (stisknutaKlavesa)
            {
                case Keys.Escape:
                    Close();
                    break;
                case Keys.Left: left = true; break;
                case Keys.A: left = true; break;
                case Keys.W: forward = true; break;
                case Keys.Right: right = true; break;
                case Keys.D: right = true; break;
                case Keys.S: backward = true; break;
                case Keys.U: invertedMouse = !invertedMouse; break;
                case Keys.F: showFaces = !showFaces; break;
                case Keys.R: posX = posZ = center; break;
                case Keys.E: break;
                case Keys.T: break;
                case Keys.V: break;
            }
        }

        /**
         * Funkce ktera se spusti kdyz se tlacitko prestane mackat
         * Myslim ze to same by slo udelat v predchozi funkci
         */
        protected override void OnKeyUp(KeyEventArgs e)
        {
            Keys stisknutaKlavesa = e.KeyCode;

            switch (stisknutaKlavesa)
            {
                case Keys.Left: left = false; break;
                case Keys.A: left = false; break;
                case Keys.W: forward = false; break;
                case Keys.Right: right = false; break;
                case Keys.D: right = false; break;
                case Keys.S: backward = false; break;
            }
        }

        /**
         * Funkce ktera meni natoceni kamery podle pohybu mysi
         */
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // The mouse's X across the window maps to a heading of 0-360 degrees, and its Y maps
            // to a pitch of -90 to 90 degrees.
            azimuth = ((float)e.X / this.Width) * 360; ///Meni azimuth v zavislosti na pohybu mysi

            if (!invertedMouse)
            {
                zenith = (((float)e.Y / this.Height) * 180) - 90; ///Meni zenith v zavislosti na pohybu mysi
            }
            else
            {
                zenith = (((float)e.Y / this.Height) * -180) + 90; ///Meni zenith v zavislosti na pohybu mysi
            }
            //omezeni strany na jeden okraj, aby nedoslo k otoceni o 360 stupnu
            if (e.X < 1)
            {
                Cursor.Position = new Point(this.Width - 2, e.Y);
            }
            if (e.X > this.Width - 2)
            {
                Cursor.Position = new Point(1, e.Y);
            }
        }

        /**
         * Funkce ktera se startuje pred nicenim objektu programu
         */
        public void destroy()
        {
            // The null checks matter because init can fail before these objects have been created.
            if (ground != null)
                ground.destroy();
            if (sun != null)
                sun.destroy();
        }
    }
}
