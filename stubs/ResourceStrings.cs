// Stands in for the plug-in's hidden string table, which is not decoded here: a string is given back
// as its resource number, in place of the text.
public static class ResourceStrings
{
    public static System.String GetString(System.Int32 id) => id.ToString(System.Globalization.CultureInfo.InvariantCulture);
}
