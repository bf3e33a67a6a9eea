/*
 * Reads a 128×128 file of bytes into a grid of floats, dividing each byte by 10, so 25 becomes
 * 2.5. If the file ends early, the exception is swallowed. Rows not yet reached stay null, and the
 * rest of a partly read row stays zero.
 */
using System;
using System.IO;

namespace Semestralka
{
    /// <summary>
    /// Trida slouzici k nacteni souboru
    /// </summary>
    class NactiPole
    {
        private static String file = "mapa128x128.raw"; ///Nazev souboru
        private static int size = 128; ///velikost

        public static float[][] nactiPole() 
        {
            BinaryReader objReader = new BinaryReader(File.Open(file, FileMode.Open)); /// Csharp binarni cteni
            float[][] pole = new float[size][]; ///Pole slouzici k hraci
            try
            {
                for (int i = 0; i < size; i ++) ///Nacitam data
                {
                    pole[i] = new float[size];
                    for (int j = 0; j < size; j ++)
                    {
                        pole[i][j] = (float)objReader.ReadByte() / 10;
                    }
                }
            }
            catch (EndOfStreamException) 
            {

            }
            finally
            {
                // Runs whether or not the read ended early, so the file handle is released.
                objReader.Close();
            }
            return pole;
        }
    }
}
