// The success flag indicates that the content was downloaded successfully.
public delegate void DownloadCallback( string file, bool success );
