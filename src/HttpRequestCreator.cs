using System;
using System.Net;

/// <summary>
/// Creates the web requests TsUtil uses to ask the file server for a file's size (HEAD).
/// </summary>
public class HttpRequestCreator : IWebRequestCreate
{
	public WebRequest Create(Uri _uri)
	{
		return WebRequest.Create(_uri);
	}
}
