namespace System.Windows.Forms
{
    /// <summary>
    /// Specifies a day of the week; Default leaves the culture's first day.
    /// </summary>
    public enum Day
    {
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday,
        Sunday,
        Default
    }
}
