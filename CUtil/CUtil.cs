namespace CUtil
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;

    [Serializable]
    /// <summary>
    /// This is a very simple Debug Level enum class
    /// </summary>
    public class DebugLevel
    {
        /// <summary>
        /// currentLevel is static, so it is shared by every DebugLevel and holds whatever level was
        /// set most recently.
        /// </summary>
        public static DebugLevelSet currentLevel=0;
        DebugLevelSet nDebugLevel;
        public DebugLevel(DebugLevelSet level)
        {   
           SetLevel (level);
        }
        private void SetLevel(DebugLevelSet level)
        {
            
            // The All and Errors branches store the same value as the fallthrough assignment, so
            // every level is stored unchanged.
            currentLevel = level;

              if (level == DebugLevelSet.All)  
                  {
                      nDebugLevel = DebugLevelSet.All;
                      return;
                  }

            if (level == DebugLevelSet.Errors)  
                  {
                  
                    nDebugLevel = DebugLevelSet.Errors;
                    return;
                  }
              
            nDebugLevel = level;
        }
        /// <summary>
        /// The debuglevel to set
        /// </summary>
       public DebugLevelSet Level{
           
            get {return nDebugLevel;}
            set {SetLevel (value);}
        }
        /// <summary>
        /// Test the debug level
        /// Returns true if the Debug Level is set to ALL, if the level matches,
        /// or if it is a warning or error message, otherwise it returns false
        /// </summary>
       public bool TestDebugLevel(DebugLevelSet level)
       {
            if (nDebugLevel == DebugLevelSet.All)
                return true;

            if (nDebugLevel == level)
                return true;
                
            // Warning and error levels always pass, whatever level is set. Only other levels
            // depend on the setting.
            if (level == DebugLevelSet.WarningsAndErrors || level==DebugLevelSet.Errors)
                return true;

            return false;
      }

   }
    [Serializable]
public class DirectoryDetails
{
      string      strError;
      bool        bError;
      DirectoryInfo dirInfo;
        public DirectoryDetails()
      {}
      public DirectoryDetails(string strLocation)
      {
            Open (strLocation);
      }
      /// <summary>
      /// The reason for the error
      /// </summary>
      public string ErrorMessage
      {
          get {return strError; }
      }
      /// <summary>
      /// Is there an error with this directory?
      /// </summary>
      public bool Error
      {
          get {return bError; }
      }
      /// <summary>
      /// Get the directoryInfo class
      /// </summary>
      public DirectoryInfo GetDirectoryInfo
      {
          get {return dirInfo;}
      }
      /// <summary>
      /// Open the directory return false if an error occured
      /// The error string can be queried to get the reason!
      /// </summary>
      public bool Open(string strLocation)
      {
            bError = false;
            try
          { 
              // The DirectoryInfo constructor does not check that the directory exists, so a
              // missing folder still returns true. Check GetDirectoryInfo.Exists for that.
              dirInfo = new DirectoryInfo (strLocation);
          }
          catch (ArgumentNullException e)
          {
              // strError is never cleared on success, so it can still hold the previous failure.
              // Read it only when Error is true.
              strError = "Error getting directory information reason " + e.Message;
              bError = true;
          }
          catch (System.IO.DirectoryNotFoundException e)
          {
              strError = "Error getting directory information reason " + e.Message;
              bError = true;
          }
          catch(System.Security.SecurityException e)
          {
              strError = "Error getting the directory information reason " + e.Message;
              bError = true;
          }
          catch(ArgumentException e)
          {
              strError = "Error getting the directory information reason " + e.Message;
              bError = true;
          }
          catch(System.IO.PathTooLongException e)
          {
              strError = "Error getting the directory information reason " + e.Message;
              bError = true;
          }
          // The return value is the negation of Error.
          return bError ? false:true;
      }
   }
    // This class copies a file from one location to another
    public class FileCopy
    {
        const  int      nSize = 1024;
        private bool    bError;
        private StringBuilder strError;
        private FileStream streamFromFile;
        private FileStream streamToFile;
        /// <summary>
        /// Determine if an error has occured when opening the file
        /// </summary>
        public bool Error
        {
            get { return bError; }
        }
        /// <summary>
        /// Read the error message
        /// </summary>
        public string ErrorMessage
        {
            get {return strError.ToString();}
        }
        /// <summary>
        /// Multiplies the default 1024 byte read amount.
        /// For large data files we have found that
        /// we get better read performance this way!
        /// </summary>
        public int Modifier
        {
            get {return nModifier;}
            set {nModifier = value;}
        }
        int nModifier = 1;
        /// <summary>
        /// Default constructor
        /// </summary>
        public FileCopy()
        {
            bError = false;
            // StringBuilder starts empty, so the Remove call that follows has no effect.
            strError = new StringBuilder();
            strError.Remove(0,strError.Length);
        }
        /// <summary>
        /// Open the file, named argument name does not have to match the variable name in the  calling function!
        /// If the file to write exists it will be overwritten!!
        /// </summary>
        private bool OpenFile (string strFile,bool bFromFile)
  
        {
            bError = false;
            // The message is cleared on every open. CopyFile opens the source and then the
            // destination, so only the most recent failure is kept.
            strError.Remove(0,strError.Length);
            try
            {
                if(bFromFile)
                {
                    // FileShare.ReadWrite lets other processes keep reading and writing the source
                    // while it is copied.
                    streamFromFile = new FileStream(strFile,FileMode.Open,FileAccess.Read,
                        FileShare.ReadWrite);
                }
                else
                {
                    // FileMode.Create truncates an existing destination to zero length before any
                    // bytes are copied.
                    streamToFile = new FileStream(strFile,FileMode.Create,FileAccess.Write,
                        FileShare.ReadWrite);
                }
            }
            catch (ArgumentNullException e)
            {
                bError = true;
                strError.Append ("Error opening file " + strFile + 
                    " reason " + e.Message);
            }
            catch (System.IO.PathTooLongException e)
            {
                bError = true;
                strError.Append ("Error opening file " + strFile + 
                    " reason " + e.Message);
            } 
            catch (ArgumentOutOfRangeException e)
            {
                bError = true;
                strError.Append ("Error opening file " + strFile + 
                    " reason " + e.Message);
            } 
            catch (ArgumentException e)
            {
                bError = true;
                strError.Append ("Error opening file " + strFile + 
                    " reason " + e.Message);
            } 
            catch (FileNotFoundException e)
            {
                bError = true;
                strError.Append ("Error opening file " + strFile + 
                    " reason " + e.Message);
            } 
            catch (System.IO.DirectoryNotFoundException e)
            {
                bError = true;
                strError.Append ("Error opening file " + strFile + 
                    " reason " + e.Message);
            } 
            catch (System.IO.IOException e)
            {
                bError = true;
                strError.Append ("Error opening file " + strFile + 
                    " reason " + e.Message);
            } 
            catch (System.Security.SecurityException e)
            {
                bError = true;
                strError.Append ("Error opening file " + strFile + 
                    " reason " + e.Message);
            } 
            catch (UnauthorizedAccessException e)
            {
                bError = true;
                strError.Append ("Error opening file " + strFile + 
                    " reason " + e.Message);
            } 
            return bError ? false :true;
        }
        /// <summary>
        /// Copy the file. Read in a 1024 byte chunk and write it out again
        /// </summary>
        private bool Copy ()
        {  
            // The error state is reset here, so after a failed Copy the message holds only the
            // copy error, not any earlier open error.
            bError = false;
            strError.Remove(0,strError.Length);
            try
            {
                int nCount = 0;
                // The buffer is nSize times nModifier bytes, for example 1024 * 8 = 8192 with
                // Modifier 8. A Modifier of zero or less gives an empty or invalid buffer.
                byte[] byteArray = new byte[nSize*nModifier];
                // Read returns 0 only at the end of the stream. Each pass writes only the nCount
                // bytes just read, so a short final read is copied exactly.
                while ((nCount = streamFromFile.Read(byteArray,0,nSize*nModifier)) !=0)
                {
                    streamToFile.Write (byteArray,0,nCount);
                }
                streamToFile.Write (byteArray,0,nCount);
            }
            catch (ArgumentNullException e)
            {
                // A failure from the destination stream is also reported under the source file
                // name.
                strError.Append ("Error opening the file " +
                        streamFromFile.Name + " reason " + e.Message);
                bError = true;
            }
            catch (ArgumentException e)
            {
                bError= true;
                strError.Append ("Error opening the file " +
                    streamFromFile.Name + " reason " + e.Message );
            }
            catch (System.IO.IOException e)
            {
                strError.Append ("Error reading/writing to the file " +
                        streamFromFile.Name + " reason " + e.Message);
                bError = true;
            }
            catch (System.NotSupportedException e)
            {
                strError.Append ("Error reading/writing to the file " +
                        streamFromFile.Name + " reason " + e.Message);
                bError = true;
            }
            catch (System.ObjectDisposedException e)
            {
                strError.Append ("Error reading/writing to the file " +
                        streamFromFile.Name + " reason " + e.Message);
                bError = true;
            }
            return (bError ? false:true);
        }
        /// <summary>
        /// This copies a text stream from one file to another. The reason for this function is
        /// that the FileStream copies bytes, and hence this method of copying to and from two files
        /// will not result in any kind of manageable encoding for differing encoding formats.
        /// </summary>
        private bool CopyStream()
        {
            bError = false;
            strError.Remove(0,strError.Length);
            try
            {
                // sReader is created only to detect the source encoding. sR reads from the same
                // stream after seeking back to the start.
                StreamReader sReader = new StreamReader (streamFromFile);
                StreamWriter sWriter = new StreamWriter (streamToFile);
                StreamReader sR = new StreamReader (streamFromFile,sReader.CurrentEncoding);
                sR.BaseStream.Seek (0,SeekOrigin.Begin);
                // AutoFlush makes the text reach the file without the writer being closed, since
                // the writer is never disposed here.
                sWriter.AutoFlush = true;
                sWriter.Write (sR.ReadToEnd());
            }
            catch (ArgumentException e)
            {
                strError.Append ("Error an argument exception was thrown due to the different encodings between the reading and writing streams " +
                    e.Message);
                bError = true;
            }
            catch (System.ObjectDisposedException e)
            {
                strError.Append ("Error the file trying to be written has been disposed " +
                    streamFromFile.Name + " reason " + e.Message);
                bError = true;
            }
            catch (System.NotSupportedException e)
            {
                strError.Append ("Error the stream writer is at the end of the stream " +
                    streamFromFile.Name + " reason " + e.Message);
                bError = true;
            }
            catch(System.OutOfMemoryException e)
            {
                strError.Append ("Error not enough memory to read the stream " +
                    streamFromFile.Name + " reason " + e.Message);
                bError = true;
            }
            catch (System.IO.IOException e)
            {
                strError.Append ("Error io Exception reading the stream " + 
                    streamFromFile.Name + " reason " + e.Message);
                bError = true;
            }   
            return (bError ? false:true);
        }
        /// <summary>
        /// Copy a file, returns true if the copy worked
        /// </summary>
        
        public bool CopyFile (string strFromFile, string strToFile)
        {
            // open the files
            if (!OpenFile (strFromFile,true))
            {
                // On failure the streams already opened stay open. The next call replaces the
                // fields but does not close them.
                bError = true;
                return false;
            }
            if(!OpenFile (strToFile,false))
            {
                bError = true;
                return false;
            }
            // if this fails copy returns false!
            if(Copy())
            {
                streamFromFile.Close();
                streamToFile.Close();
                bError = false;
                return true;
            }
            else
            {
                bError = true;
                return false;
            }
        }
    
        /// <summary>
        /// Copy a checked file, this is only good when you don't need to pass a filestream
        /// eg when copying a text file use copyFile
        /// </summary>
        /// <param name="strFromFile"></param>
        /// <param name="strToFile"></param>
        /// <returns></returns>
        public bool CopyCheckedFile (string strFromFile, string strToFile)
        {
            // open the files
            FileDetails   fiFrom = new FileDetails (strFromFile);
            // FileDetails opens with OpenOrCreate, so merely building fiTo creates an empty
            // destination file if none was there.
            FileDetails       fiTo = new FileDetails (strToFile);
            bool bFileReadable=false;
            // A file that could not be opened, such as one in a missing folder, fails the copy.
            if (fiFrom.GetStream == null || fiTo.GetStream == null)
            {
                strError.Remove(0,strError.Length);
                strError.Append (fiFrom.GetStream == null ? fiFrom.ErrorMessage : fiTo.ErrorMessage);
                bError = true;
                return false;
            }
            // if the file doesn't exist for writing, or
            // needs to be updated then overwrite it!
            if (!fiTo.GetInfo.Exists)
                bFileReadable = true;
            // A destination that does not exist has a LastWriteTime well in the past, so this test
            // alone already lets the copy go ahead for a new file.
            if (fiFrom.GetInfo.LastWriteTime > fiTo.GetInfo.LastWriteTime)
                bFileReadable = true;
            if (bFileReadable)
            {
                streamFromFile= fiFrom.GetStream;
                streamToFile = fiTo.GetStream;
                // The destination is opened without truncation, so an older, longer file is
                // cut to zero first.
                streamToFile.SetLength(0);
            // if this fails copy returns false!
                if (Copy())
                {
                    streamFromFile.Close();
                    streamToFile.Close();
                    fiFrom.Dispose();
                    fiTo.Dispose();
                    bError = false;
                    return true;
                }
                else
                {
                    bError = true;
                    return false;
                }
            }
            // Returning false here means the copy was skipped because the destination is as new or
            // newer. bError is unchanged; both files are closed.
            fiFrom.Dispose();
            fiTo.Dispose();
            return false;
        }
        /// <summary>
        /// Copy a file, returns true if the copy worked
        /// </summary>
        /// streamFromFile must be opened!
        public bool CopyFile (FileStream streamFromFile, string strToFile)
        {
            // The caller's stream becomes owned by this object and is closed on success and on
            // copy failure. It is not closed if opening the destination fails.
            this.streamFromFile = streamFromFile;
            // open the files
            if(!OpenFile (strToFile,false))
            {
                bError = true;
                return false;
            }
            // if this fails copy returns false!
            if(Copy())
            {
                this.streamFromFile.Close();
                streamToFile.Close();
                bError = false;
                return true;
            }
            else
            {
                // This closes the caller's source stream. The destination opened by OpenFile stays
                // open.
                streamFromFile.Close();
                bError = true;
                return false;
            }
        }
        
        /// <summary>
        /// Copy a file, returns true if the copy worked
        /// </summary>
        /// streamTofile must be opened!
        public bool CopyFile (string strFromFile, FileStream streamToFile)
        {
            this.streamToFile = streamToFile;
            // open the files
            if (!OpenFile (strFromFile,true))
            {
                bError = true;
                return false;
            }
            // if this fails copy returns false!
            if(Copy())
            {
                streamFromFile.Close();
                this.streamToFile.Close();
                bError = false;
                return true;
            }
            else
            {
                // This closes the caller's destination stream, while the source opened by OpenFile
                // stays open.
                streamToFile.Close();
                bError = true;
                return false;
            }
        }
        
        /// <summary>
        /// Copy a file, returns true if the copy worked
        /// </summary>
        /// streams must be opened!
        public bool CopyFile (FileStream streamFromFile, FileStream streamToFile)
        {
            this.streamFromFile = streamFromFile;
            this.streamToFile = streamToFile;
            // if this fails copy returns false!
            if(Copy())
            {
                this.streamFromFile.Close();
                this.streamToFile.Close();
                bError = false;
                return true;
            }
            else
            {
                bError = true;
                return false;
            }
        }
        /// <summary>
        /// Copy a file, returns true if the copy worked
        /// </summary>
        /// streams must be opened!
        public bool CopyFile (FileDetails fileDetailsFromFile, FileDetails fileDetailsToFile)
        {
            // Both streams come from FileDetails.Open, which opens with ReadWrite access. Either
            // is null if that open failed, and the copy then fails with its error message.
            streamFromFile = fileDetailsFromFile.GetStream;
            streamToFile = fileDetailsToFile.GetStream;
            if (streamFromFile == null || streamToFile == null)
            {
                strError.Remove(0,strError.Length);
                strError.Append (streamFromFile == null ? fileDetailsFromFile.ErrorMessage : fileDetailsToFile.ErrorMessage);
                bError = true;
                return false;
            }
            // if this fails copy returns false!
            if(Copy())
            {
                streamFromFile.Close();
                streamToFile.Close();
                bError = false;
                return true;
            }
            else
            {
                bError = true;
                return false;
            }
        }
        /// <summary>
        /// Copy a checked file, this is only good when you don't need to pass a filestream
        /// eg when copying a text file use CopyFile
        /// </summary>
        /// <param name="fileDetailsFromFile"></param>
        /// <param name="fileDetailsToFile"></param>
        /// <returns></returns>
        public bool CopyCheckedFile (FileDetails fileDetailsFromFile, FileDetails fileDetailsToFile)
        {
            // open the files
            bool bFileReadable=false;
            // GetStream is null when FileDetails.Open failed; the copy then fails with the
            // FileDetails' error message.
            streamFromFile= fileDetailsFromFile.GetStream;
            FileInfo fiFrom = fileDetailsFromFile.GetInfo;
            streamToFile = fileDetailsToFile.GetStream;
            FileInfo fiTo = fileDetailsToFile.GetInfo;
            if (streamFromFile == null || streamToFile == null)
            {
                strError.Remove(0,strError.Length);
                strError.Append (streamFromFile == null ? fileDetailsFromFile.ErrorMessage : fileDetailsToFile.ErrorMessage);
                bError = true;
                return false;
            }
            // if the file doesn't exist for writing, or
            // needs to be updated then overwrite it!
            if (!fiTo.Exists)
                bFileReadable = true;
            else
            if (fiFrom.LastWriteTime > fiTo.LastWriteTime)
                bFileReadable = true;
            else
            {
                // When the copy is skipped both streams are closed here, so these FileDetails
                // cannot be reused for another copy.
                streamFromFile.Close();
                streamToFile.Close();
            }
            if (bFileReadable)
            {
                streamToFile.SetLength(0);
            // if this fails copy returns false!
                if (Copy())
                {
                    // On success the streams are left open. The caller must dispose the
                    // FileDetails objects.
                    bError = false;
                    return true;
                }
                else
                {
                    streamFromFile.Close();
                    streamToFile.Close();
                    bError = true;
                    return false;
                }
            }
            return false;
        }
    }
    [Serializable]
    public class FileDetails:IDisposable
    {
        string strLocation;
        string      strError;
        bool        bError;
        FileStream readStream;
        FileInfo fileInfo;
        bool bNewFile;
        /// <summary>
        /// Is there an error with this file?
        /// </summary>
        public bool Error
        {
            get {return bError; }
        }
        /// <summary>
        /// The reason for the error
        /// </summary>
        public string ErrorMessage
        {
            get {return strError; }
        }
        /// <summary>
        /// Get the fileinfo class
        /// </summary>
        public FileInfo GetInfo
        {
            get {return fileInfo;}
        }
        /// <summary>
        /// Get the stream
        /// </summary>
        public FileStream GetStream
        {
            get {return readStream;}
        }
        public bool NewFile
        {
            get {return bNewFile;}
        }
        /// <summary>
        /// Construct a default object
        /// </summary>
        public FileDetails()
        {
            
        }
        /// <summary>
        /// Construct an object that opens the file!
        /// </summary>
        public FileDetails(string strLocation)
        {
            Open (strLocation);
        }
        /// <summary>
        /// Close the Stream when disposing of this object!
        /// </summary>
        public void Dispose()
        {
            // readStream is null when Open failed or was never called: nothing to close then.
            if (readStream != null)
                readStream.Close();
        }
        /// <summary>
        /// Open the file return false if an error occured
        /// The error string can be queried to get the reason!
        /// </summary>
        public bool Open(string strLocation)
        {
            bError = false;
            // bNewFile is decided before the open call, because OpenOrCreate will make the file
            // exist afterwards.
            bNewFile = false;
            this.strLocation = strLocation;
            try
          { 
              fileInfo = new FileInfo (strLocation);
              if (!fileInfo.Exists)
                    bNewFile = true;
                // open or create for safety!
              readStream = fileInfo.Open(FileMode.OpenOrCreate,FileAccess.ReadWrite,FileShare.ReadWrite);
          }
          catch (ArgumentNullException e)
          {
              strError = "Error argument null exception thrown getting the file " + strLocation + " " +
                  e.Message;
              bError = true;
          }
          catch(System.Security.SecurityException e)
          {
              strError = "Error security exception thrown getting the file " + strLocation + " " +
                  e.Message;
              bError = true;
          }
          catch(ArgumentException e)
          {
              strError = "Error argument exception thrown getting the file " + strLocation + " " +
                  e.Message;
              bError = true;
          }
          catch (System.UnauthorizedAccessException e)
          {
              strError = "Error unauthorised access exception thrown getting the file " + strLocation + " " +
                  e.Message;
              bError = true;
          }
          catch(System.IO.PathTooLongException e)
          {
              strError = "Error path too long exception thrown getting the file " + strLocation + " " +
                  e.Message;
              bError = true;
          }
          catch (System.NotSupportedException e)
          {
              // A NotSupportedException, such as from a bad path format, is reported with the
              // security wording.
              strError = "Error security exception thrown getting the file " + strLocation + " " +
                  e.Message;
              bError = true;
          }
          catch (System.IO.IOException e)
          {
              strError = "Error io exception thrown getting the file " + strLocation + " " +
                  e.Message;
              bError = true;
          }
           return bError ? false:true;
      }
   }
    public class Logger
    {
        private bool    bLogToEventViewer;
        private bool bLogToXMLFile;
        bool        bUseTimeStamp;
        string  strFileName;
        SimpleEventLog  simpleEventLog;
        XmlTextWriter   xmlWriter;
        bool        bUseEventLog;
        bool        bUseXMLFile;
        /// <summary>
        /// Get the default is false.
        /// You must construct the logger class too for this working
        /// </summary>
        public bool LogToEventViewer
        {
            get{return bLogToEventViewer;}
            set {bLogToEventViewer = value;}
        }
        /// <summary>
        /// Get the default is false.
        /// You must construct the logger class too for this working.
        /// You can open a stream directly
        /// </summary>
         public bool LogToXMLFile
        {
            get{return bLogToXMLFile;}
            set {bLogToXMLFile= value;}
        }
        /// <summary>
        /// Put a time stamp on the logged messages.
        /// It is reset in the constructor when opening an XMLFile.
        /// </summary>
        public bool UseTimeStamp
        {
            get{return bUseTimeStamp;}
            set {bUseTimeStamp = value;}
        }
        /// <summary>
        /// Get or set the name of the File to work with
        /// </summary>
        public string FileName
        {
            get {return strFileName;}
            set {strFileName = value;}
        }
        /// <summary>
        /// Get the time Stamp for the time the messages were raised
        /// </summary>
        public string TimeStamp
        {
            get
            {
                // DateTime.Now is already local time, so ToLocalTime leaves it unchanged. ToString
                // uses the current culture, so the format depends on the machine.
                DateTime time = System.DateTime.Now;
                time = time.ToLocalTime();
                return time.ToString(); 
            }
        }
        public Logger ()
        {
            LogToEventViewer = false;
            LogToXMLFile = false;
            UseTimeStamp = false;
            bUseEventLog = false;
            bUseXMLFile = false;
        }
        /// <summary>
        ///USE this one to open an XMLFile 
        /// </summary>
        public Logger (string eventLogName, bool clearEventLog,string xmlFileName,string documentName )
        {
            // With an empty eventLogName, simpleEventLog stays null and bUseEventLog stays false,
            // so Close and Log never touch it.
            if (eventLogName!=null && eventLogName.Length > 0)
            {
                simpleEventLog = new SimpleEventLog(eventLogName,clearEventLog);
                bUseEventLog = true;
            }
            // An event log and an XML file can both be active at once. Either one is skipped when
            // its name is null or empty.
            if (xmlFileName!=null && xmlFileName.Length > 0)
            {   
                FileName = xmlFileName;
                // This writer is built from the file name, so an existing file at this path is
                // overwritten from the start.
                xmlWriter = new XmlTextWriter(FileName,System.Text.Encoding.UTF8); 
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement(documentName);
                bUseXMLFile = true;
                // The five-argument constructor sets the timestamp flag after this one has cleared
                // it, so the caller's value is the one that wins.
                UseTimeStamp = false;
            }
        }
        public Logger (string eventLogName, bool clearEventLog,string xmlFileName,string documentName,bool useTimeStamp ):this (eventLogName, clearEventLog,xmlFileName, documentName)
        {
            UseTimeStamp = useTimeStamp;
        }
        /// <summary>
        /// Use this one to write to the event viewer!!
        /// </summary>
        public Logger (string eventLogName, bool clearEventLog)
        {
            // If the name is empty, nothing is enabled and every Log call does nothing.
            if (eventLogName!=null && eventLogName.Length > 0)
            {
                simpleEventLog = new SimpleEventLog(eventLogName,clearEventLog);
                bUseEventLog = true;
                bUseXMLFile = false;
                UseTimeStamp = false;
            }
        }
        public Logger ( string xmlFileName, string documentName )
        {
            FileStream fsOut;
            FileInfo fi;
            // With an empty or null file name, the logger writes nowhere.
            if (xmlFileName!=null && xmlFileName.Length > 0)
            {   
                FileName = xmlFileName;
                fi = new FileInfo (xmlFileName);
                if (fi.Exists)
                {
                    fi.Delete();
                    // The file was just deleted, so Create starts a fresh log. The buffer size of
                    // 8 with async true is passed straight to FileStream.
                    fsOut = new FileStream(xmlFileName,FileMode.Create,FileAccess.ReadWrite,FileShare.ReadWrite,8,true); 
                    xmlWriter = new XmlTextWriter(fsOut,System.Text.Encoding.UTF8); 
                }
                else 
                {
                    // OpenOrCreate is used here because the file was found not to exist. If
                    // another process creates it in between, existing bytes past the new content
                    // would remain.
                    fsOut = new FileStream(xmlFileName,FileMode.OpenOrCreate,FileAccess.Write,FileShare.ReadWrite,8,true);  
                    xmlWriter = new XmlTextWriter(fsOut,System.Text.Encoding.UTF8); 
                }
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement(documentName);
                bUseXMLFile = true;
                bUseEventLog = false;
                UseTimeStamp = false;
            }
        }
        /// <summary>
        /// Use this one to write to the event viewer!!
        /// </summary>
        public Logger (string eventLogName, bool clearEventLog,bool useTimeStamp ):this (eventLogName, clearEventLog)
        {
                UseTimeStamp = useTimeStamp;
        }
        /// <summary>
        /// Used to open the XML Log
        /// </summary>
        public Logger ( string xmlFileName, string documentName,bool useTimeStamp ):this (xmlFileName, documentName)
        {
                UseTimeStamp = useTimeStamp;
        }
        public Logger(Logger log)
        {
            LogToEventViewer = log.LogToEventViewer;
            LogToXMLFile = log.LogToXMLFile;
            FileName = log.FileName;
            UseTimeStamp = log.UseTimeStamp;
            // The copy shares the same writer but not bUseXMLFile or bUseEventLog, so the copy's
            // Log and Close write to neither target, and its finalizer leaves the shared writer
            // to the original.
            xmlWriter = log.xmlWriter;
        }
        // close the logging device
        ~Logger()
        {
            try
            {
                if (xmlWriter != null && bUseXMLFile) 
                    xmlWriter.Close();
            }
            catch (System.ObjectDisposedException)
            {
            }
        }
        /// <summary>
        /// Close the file!
        /// </summary>
        public void Close()
        {
            if (bUseEventLog)
            {
                simpleEventLog.Close();
            }
            if (bUseXMLFile)
            {
                // The end element and end document must come before Close, or the file is left
                // without its root closing tag. Calling Close twice repeats these writes on a
                // closed writer.
                xmlWriter.Flush();
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();
                xmlWriter.Close();
            }
        }
        /// <summary>
        /// Write the XML Log file!
        /// </summary>
 
        void 
        WriteXML (DebugLevelSet dblPriority, string message, string type)
        {
            StringBuilder strMessage = new StringBuilder();
            if (UseTimeStamp)
            {
                // With timestamps on, the time appears twice: once as a Time element and once as a
                // prefix of the Message text.
                strMessage.Append (TimeStamp + " ");
            }
            strMessage.Append (message);
            xmlWriter.WriteStartElement(type);
            if (UseTimeStamp)
            {
                xmlWriter.WriteElementString ("Time",TimeStamp);
            }
            xmlWriter.WriteElementString ("Priority",dblPriority.ToString ());
            xmlWriter.WriteElementString ("Message",strMessage.ToString ());
            xmlWriter.WriteEndElement();
        }
		// logs to the event windows!        
        void
        WriteEventLog (DebugLevelSet dblPriority, string message)
        {
            StringBuilder strMessage = new StringBuilder();
            if (UseTimeStamp)
            {
                strMessage.Append (TimeStamp + " ");
            }
            strMessage.Append (message);
            
            // Only All, Errors and WarningsAndErrors map to an event log entry type. Any other
            // priority is dropped here without an error.
            switch (dblPriority)
            {
                case DebugLevelSet.All:
                    simpleEventLog.WriteInformation (strMessage.ToString());
                    break;
                case DebugLevelSet.Errors:
                    simpleEventLog.WriteError (strMessage.ToString());
                    break;
                case DebugLevelSet.WarningsAndErrors:
                    simpleEventLog.WriteWarning (strMessage.ToString());
                    break;   
            }
        }
        //
        // Log to whatever input was put in the constructor!
        //
        public void Log (DebugLevelSet dblPriority, string message)
        {
            // The lock makes each message one unit, so a whole element is written before another
            // thread can start one. Without it, start and end elements from different threads
            // could interleave and break the document.
            lock(this)
            {
                // The priority's name is used as the XML element name, so it must be a valid XML
                // name.
                if (bUseXMLFile)
                {
                    WriteXML (dblPriority,message,dblPriority.ToString()); 
                }
                // Priorities at or above WarningsAndErrors reach the event log, as in the Log
                // overload with a custom type. Keep the two tests in step with the order of
                // DebugLevelSet when changing either one.
                if (dblPriority >= DebugLevelSet.WarningsAndErrors)
                {   
                    if (bUseEventLog)
                    {
                        WriteEventLog (dblPriority,message);
                    }
                }
            }
        }
        //
        // Log to whatever input was put in the constructor!
        // Use a custom made messagename!
        //
        public void Log (DebugLevelSet dblPriority, string message, string type)
        {
               // the lock is extremely important!
            lock(this)
            {
                // The custom type becomes the element name and must be a valid XML name, or
                // WriteStartElement throws.
                if (bUseXMLFile)
                {
                    WriteXML (dblPriority,message,type); 
                }
                // This overload sends priorities at or above WarningsAndErrors to the event log.
                // The XML file still gets every message, whatever its priority.
                if (dblPriority >= DebugLevelSet.WarningsAndErrors)
                {   
                    if (bUseEventLog)
                    {
                        WriteEventLog (dblPriority,message);
                    }
                }
            }
        }
    }
}
