/*
 * Builds the output path by combining FilePath with FileName. Csv adds .csv and Tab adds .txt,
 * while any other file type keeps the bare name.
 */
using System.IO;
using FenlaRa.GeneralLedger.Objects.Args;
using FenlaRa.GeneralLedger.Objects.Enumerations;

namespace FenlaRa.GeneralLedger.FlatFile.Helpers
{
    public class FileHelper
    {
        public static string GetFullFilePath(FlatFileArgsBase args)
        {
            var output = Path.Combine(args.FilePath, args.FileName);

            switch (args.FileType)
            {
                case FileType.Csv:
                    output += ".csv";
                    break;
                case FileType.Tab:
                    output += ".txt";
                    break;
            }

            return output;
        }
    }
}
