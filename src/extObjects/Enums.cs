/*
 * Option enumerations stored in AppParameters, as the settings round-trip test shows.
 */
namespace extObjects
{
    public enum oFormat
    {
        PDF,
        TIFF
    }

    public enum oPager
    {
        SingleFile,
        FilePerPage
    }

    public enum pgRange
    {
        All,
        Selected
    }
}
