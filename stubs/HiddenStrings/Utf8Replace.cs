// Stand-in for the obfuscator's encoded string tables that Ralvorix.Scanning Mac/MacCommands.cs,
// Mac/MacOsFirewallScanning.cs and Mac/MacParser.cs read as Utf8Replace.EncodedStrings.Exx and
// Utf8ReplaceDeprecated.EncodedStrings.Exx. It decodes nothing: each field is a marker naming it.
public static class Utf8Replace
{
    public static class EncodedStrings
    {
        public static readonly string E01 = "hidden:Utf8Replace.E01";
        public static readonly string E02 = "hidden:Utf8Replace.E02";
        public static readonly string E03 = "hidden:Utf8Replace.E03";
        public static readonly string E04 = "hidden:Utf8Replace.E04";
        public static readonly string E05 = "hidden:Utf8Replace.E05";
        public static readonly string E06 = "hidden:Utf8Replace.E06";
        public static readonly string E07 = "hidden:Utf8Replace.E07";
        public static readonly string E08 = "hidden:Utf8Replace.E08";
        public static readonly string E09 = "hidden:Utf8Replace.E09";
        public static readonly string E10 = "hidden:Utf8Replace.E10";
        public static readonly string E11 = "hidden:Utf8Replace.E11";
        public static readonly string E12 = "hidden:Utf8Replace.E12";
        public static readonly string E13 = "hidden:Utf8Replace.E13";
        public static readonly string E14 = "hidden:Utf8Replace.E14";
        public static readonly string E15 = "hidden:Utf8Replace.E15";
        public static readonly string E16 = "hidden:Utf8Replace.E16";
        public static readonly string E17 = "hidden:Utf8Replace.E17";
        public static readonly string E18 = "hidden:Utf8Replace.E18";
        public static readonly string E19 = "hidden:Utf8Replace.E19";
        public static readonly string E20 = "hidden:Utf8Replace.E20";
        public static readonly string E21 = "hidden:Utf8Replace.E21";
        public static readonly string E22 = "hidden:Utf8Replace.E22";
        public static readonly string E23 = "hidden:Utf8Replace.E23";
        public static readonly string E24 = "hidden:Utf8Replace.E24";
        public static readonly string E25 = "hidden:Utf8Replace.E25";
        public static readonly string E26 = "hidden:Utf8Replace.E26";
        public static readonly string E27 = "hidden:Utf8Replace.E27";
        public static readonly string E28 = "hidden:Utf8Replace.E28";
        public static readonly string E29 = "hidden:Utf8Replace.E29";
        public static readonly string E30 = "hidden:Utf8Replace.E30";
        public static readonly string E31 = "hidden:Utf8Replace.E31";
        public static readonly string E32 = "hidden:Utf8Replace.E32";
        public static readonly string E33 = "hidden:Utf8Replace.E33";
        public static readonly string E34 = "hidden:Utf8Replace.E34";
        public static readonly string E35 = "hidden:Utf8Replace.E35";
        public static readonly string E36 = "hidden:Utf8Replace.E36";
        public static readonly string E37 = "hidden:Utf8Replace.E37";
        public static readonly string E38 = "hidden:Utf8Replace.E38";
        public static readonly string E39 = "hidden:Utf8Replace.E39";
        public static readonly string E40 = "hidden:Utf8Replace.E40";
        public static readonly string E42 = "hidden:Utf8Replace.E42";
        public static readonly string E43 = "hidden:Utf8Replace.E43";
        public static readonly string E44 = "hidden:Utf8Replace.E44";
        public static readonly string E45 = "hidden:Utf8Replace.E45";
        public static readonly string E46 = "hidden:Utf8Replace.E46";
        public static readonly string E47 = "hidden:Utf8Replace.E47";
        public static readonly string E49 = "hidden:Utf8Replace.E49";
        public static readonly string E51 = "hidden:Utf8Replace.E51";
        public static readonly string E52 = "hidden:Utf8Replace.E52";
        public static readonly string E53 = "hidden:Utf8Replace.E53";
        public static readonly string E54 = "hidden:Utf8Replace.E54";
    }
}

public static class Utf8ReplaceDeprecated
{
    public static class EncodedStrings
    {
        public static readonly string E19 = "hidden:Utf8ReplaceDeprecated.E19";
        public static readonly string E20 = "hidden:Utf8ReplaceDeprecated.E20";
    }
}
