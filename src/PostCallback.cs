// The success flag indicates that the request was submited successfully,
// not if the request was fully completed. Read the error returned on the
// context if the request failed to know if the request was completed or not.
public delegate void PostCallback( object context, bool success );
