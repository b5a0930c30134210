/*
 * Moves a file into a directory, creating the directory if needed and replacing any file already
 * at the target name; failures are logged and rethrown.
 */
using System;
using System.IO;

namespace Dravitec.Helpers
{
    class FileHelper
    {
        /// <summary>
        /// generic move and overwrite if the target file exists
        /// </summary>
        /// <param name="srcPath"></param>
        /// <param name="tgtDir"></param>
        /// <param name="tgtFile"></param>
        public static void MoveFile(string srcPath, string tgtDir, string tgtFile)
        {
            try
            {
                if (!Directory.Exists(tgtDir))
                {
                    Directory.CreateDirectory(tgtDir);
                }
                // Plain concatenation inserts no separator, so tgtDir must end with one: out\ plus
                // a.txt gives out\a.txt, while out would give outa.txt.
                string tgtPath = tgtDir + tgtFile;
                if (File.Exists(tgtPath))
                {
                    // Deleting first is needed because File.Move throws when the destination
                    // already exists.
                    File.Delete(tgtPath);
                }
                File.Move(srcPath, tgtPath);
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }
    }
}
