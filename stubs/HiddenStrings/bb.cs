// Stand-in for the obfuscator's string helper bb that Ralvorix.Scanning Linux/Parsers/ProcessorParser.cs calls.
// It decodes nothing: each call returns a marker naming the id, so the parser runs but finds
// none of the keys those strings name.
public static class bb
{
    public static string b(int id)
    {
        return "hidden:" + id;
    }
}
