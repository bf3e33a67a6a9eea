namespace Semestralka
{
    /// <summary>
    /// Casovac, ktery si Window vytvari pri inicializaci
    /// </summary>
    class Time
    {
    }
}
