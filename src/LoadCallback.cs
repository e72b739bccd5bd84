// The success flag indicates that the content was downloaded successfully. If not,
// the file name is invalid or the device has a problem loading this bundle.
public delegate void LoadCallback( string file, bool success );
