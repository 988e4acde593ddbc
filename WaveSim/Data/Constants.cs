/*
 * Keys naming device sections in the settings file and the result dictionary.
 */
namespace WaveSim.Data
{
    public class Constants
    {
        public static readonly string TabletKeyword = "Tablet";
        public static readonly string NotebookKeyword = "Notebook";
    }
}
