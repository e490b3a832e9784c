/*
 * Carries the paths and size that a caller passes to LocalDownloader through RunWorkerAsync;
 * OnDoWork reads SourceFile and DestFinalDir from it.
 */
namespace   SydaVan.Winforms.Designer.UpdateControls
{
 /// <summary>
 /// Download arg class for Async Web downloader.
 /// </summary>
 public class LocalDownloaderArgs
 {

  #region Class-Level Declarations

  private string sourceFile;

  /// <summary>
  /// Both start as empty strings, but the constructor overwrites them with whatever is passed, null
  /// included.
  /// </summary>
  private string destFinalDir = "";
  private string destTemp = "";
  private int size;

  #endregion


  #region Constructor

  public LocalDownloaderArgs ( string sourcefile, string destTemp, string destFinalDir, int size )
  {
   sourceFile = sourcefile;
   this.destTemp = destTemp;
   DestFinalDir = destFinalDir;
   Size = size;
  }

  #endregion

  #region Properties

  //Given full file path
  public string DestFinalDir
  {
   // LocalDownloader joins this with a file name and extracts archives into it, so it holds a
   // directory path.
   get { return destFinalDir; }
   set { destFinalDir = value; }
  }

  public string SourceFile
  {
   get { return sourceFile; }
   set { sourceFile = value; }
  }

  public string DestTempFile
  {
   get { return destTemp; }
   set { destTemp = value; }
  }

  public int Size
  {
   get { return size; }
   set { size = value; }
  }

  #endregion
 }
}
