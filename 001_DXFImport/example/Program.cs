/*
 * Runs one DXF export from the command line, then prints the result, the import status, the layer
 * names and a count for each skipped element kind. The exit code is 0 on success, 1 on failure and
 * 2 when fewer than five arguments are given.
 */
using System;
using System.Collections;
using DXFImport;

// Example: exports a DXF drawing to <folder>/<name>.jpg and its thumbnail <folder>/<name>_BV.jpg.
class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 5)
        {
            Console.WriteLine("usage: DXFExport <file.dxf> <folder> <name> <width> <height> [layer,layer,...]");
            return 2;
        }
        HMIGenerator generator = new HMIGenerator();
        int width = int.Parse(args[3]), height = int.Parse(args[4]);
        // An optional sixth argument such as "A,B" is split at its commas into the layer names
        // given to StartExport. Without it, the five-argument overload is called.
        bool result = args.Length > 5
            ? generator.StartExport(args[0], args[1], args[2], width, height, args[5].Split(','))
            : generator.StartExport(args[0], args[1], args[2], width, height);
        Console.WriteLine("Result: " + result);
        Console.WriteLine("ImportStatus: " + generator.ImportStatus);
        Console.WriteLine("Layers: " + string.Join(", ", (string[])generator.alListOfLayers.ToArray(typeof(string))));
        foreach (DictionaryEntry kind in generator.nonSupportedElements)
            Console.WriteLine("Skipped: " + kind.Key + " x" + kind.Value);
        return result ? 0 : 1;
    }
}
