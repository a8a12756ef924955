/*
 * Runs one integration job, named by the first argument, through CatiaHelper after registering
 * CatiaStub.Catia. Later arguments without '=' are file paths, and those with '=' are
 * source=target mappings that only extract uses. Results go to standard output and the method
 * returns 0. Usage errors, unknown jobs and any exception go to standard error and return 1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Briteza.Base.Object;
using Briteza.Integration.Assistant;
using Briteza.Integration.Catia_V5R24_x64;

namespace CatiaHost
{
    /// <summary>Does the PLM client's part: loads CatiaHelper and runs one job.</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // A job name and at least one more argument are required. A lone mapping still passes
            // this check and leaves files empty.
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: CatiaHost read|extract|title|sign|pdf <file>... [<source>=<target>...]");
                return 1;
            }
            // Registration happens before the helper is created, and a repeated call in the same
            // process does nothing.
            CatiaStub.Catia.Register();
            CatiaHelper helper = new CatiaHelper();
            // The read, extract, title and sign jobs go through the interface, while pdf uses the
            // class directly.
            IIntegrationHelper integration = helper;
            // For "extract a.CATPart PN=code", files is ["a.CATPart"]. With no file at all,
            // files[0] throws, and the catch below reports the error.
            List<string> files = args.Skip(1).Where(arg => !arg.Contains("=")).ToList();
            try
            {
                switch (args[0])
                {
                    case "read":
                        Print(integration.TestRead(files[0]), "");
                        break;
                    case "extract":
                        // Each mapping splits at its first '=', so "a=b=c" gives source "a" and
                        // target "b=c".
                        List<BritezaObject> cfg = args.Skip(1).Where(arg => arg.Contains("=")).Select(arg =>
                        {
                            BritezaObject entry = new BritezaObject();
                            entry.SetPropVal("source", arg.Substring(0, arg.IndexOf('=')));
                            entry.SetPropVal("target", arg.Substring(arg.IndexOf('=') + 1));
                            return entry;
                        }).ToList();
                        foreach (BritezaGraphNode node in integration.Extract(files, cfg))
                        {
                            Print(node, "");
                        }
                        break;
                    case "title":
                        foreach (string block in integration.GetTitleAllBlock(files[0]))
                        {
                            Console.WriteLine(block);
                        }
                        break;
                    case "sign":
                        // Each file gets an empty signature list. A file named twice makes
                        // ToDictionary throw, and the catch reports it.
                        integration.Signature(files.ToDictionary(file => file, file => (IList<BritezaObject>)new List<BritezaObject>()));
                        Console.WriteLine("OK");
                        break;
                    case "pdf":
                        // One file uses the single-path overload, and several files use the list
                        // overload.
                        if (files.Count == 1)
                        {
                            helper.ExportCATDrawingToPdf(files[0]);
                        }
                        else
                        {
                            helper.ExportCATDrawingToPdf(files);
                        }
                        // Lists the PDF beside each input that has the same name with a .pdf
                        // extension, given as a full path, so d\a.CATDrawing gives the full path
                        // of d\a.pdf. A PDF is listed only if it exists afterwards, including one
                        // that was already there before the export.
                        foreach (string pdf in files.Select(file => Path.ChangeExtension(Path.GetFullPath(file), ".pdf")).Where(File.Exists))
                        {
                            Console.WriteLine(pdf);
                        }
                        break;
                    default:
                        Console.Error.WriteLine("unknown job: " + args[0]);
                        return 1;
                }
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
        }

        /// <summary>
        /// Writes a node's properties as key=value lines, then its children depth first, with each
        /// level indented four more spaces.
        /// </summary>
        private static void Print(BritezaGraphNode node, string indent)
        {
            foreach (KeyValuePair<string, string> pair in node.entity.properties)
            {
                Console.WriteLine("{0}{1}={2}", indent, pair.Key, pair.Value);
            }
            foreach (BritezaGraphNode child in node.children)
            {
                Print(child, indent + "    ");
            }
        }
    }
}
