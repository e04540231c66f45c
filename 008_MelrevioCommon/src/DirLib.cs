/*
 * Opens and creates files for the rest of the program, reading and writing text in Windows code
 * page 1251. Each method wraps any failure in a plain Exception that carries only the original
 * message, so callers cannot see the original exception type.
 */
using System;
using System.Text;
using System.IO;
using System.Security.AccessControl;

namespace Melrevio.Common
{
    public class DirLib
    {
        public FileStream _loadFileStream(string filestream) 
        {
            FileStream lfs;
            try
            {
                // FileShare.ReadWrite lets the file be read while another handle has it open for
                // writing.
                lfs = new FileStream(filestream, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message); 
            }

            return lfs;
        }
        
        public StreamReader _openTextFile(string fn)
        {
            FileStream filestream = _loadFileStream(fn);

            // BOM detection is off, so the text is always decoded as code page 1251, using an
            // 8192-byte buffer.
            return new StreamReader(filestream, Encoding.GetEncoding(1251), false, 8192);
        }
        
        public StreamWriter _createTextFile(string fn)
        {
            StreamWriter sw;
            try
            {
                // append is false, so an existing file is overwritten.
                sw = new StreamWriter(fn, false, Encoding.GetEncoding(1251));
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message); 
            }
            return sw;
        }
        
        public FileStream _createFile(string fn)
        {
            FileStream sf;
            try
            {
                // FileMode.Create truncates an existing file or creates a new one.
                sf = new FileStream(fn, FileMode.Create);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message); 
            }
            return sf;
        }
    }
}
