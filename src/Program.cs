/*
 * Opens the map file and reads up to 128×128 raw bytes row by row into a local byte grid. It
 * prints a message at the start, when the file opens, and at the end.
 */
using System;
using System.IO;

namespace Semestralka
{
    class Program
    {
        static int size = 128;
        static string file = "mapa128x128.raw";

        /// <summary>
        /// Program na nacteni souboru
        /// </summary>
        /// <param name="args"></param>
        private static void program(string[] args)
        {
            Console.Out.WriteLine("Zacatek.");

            BinaryReader objReader = new BinaryReader(File.Open(file, FileMode.Open));
            Console.Out.WriteLine("Soubor "+file+" otevren.");
            byte[][] pole = new byte[size][];
            try
            {
                for (int i = 0; i < size; i++)
                {
                    pole[i] = new byte[size];
                    for (int j = 0; j < size; j++)
                    {
                        pole[i][j] = objReader.ReadByte();
                    }
                }
            }
            catch (EndOfStreamException)
            {

            }
            finally
            {
                // Closes the file even if reading stopped early.
                objReader.Close();
                
            }
            Console.Out.WriteLine("Konec.");
        }
    }
}
