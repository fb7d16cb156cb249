/// <summary>
/// Called once a posted web-service request has finished, with its answer text, error and success
/// flag.
/// </summary>
public delegate void WebServiceCallback(WebServiceInfo info);
