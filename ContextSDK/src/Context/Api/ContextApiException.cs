namespace Context.Api
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    internal class ContextApiException : System.Exception
    {
        public int StatusCode { get; private set; }

        public string Response { get; private set; }

        public ContextApiException(string message, int statusCode, string response, System.Exception innerException)
            : base(message + "\n\nStatus: " + statusCode + "\nResponse: \n" + ((response == null) ? "(null)" : response.Substring(0, response.Length >= 512 ? 512 : response.Length)), innerException)
        {
            StatusCode = statusCode;
            Response = response;
        }

        public override string ToString()
        {
            return string.Format("HTTP Response: \n\n{0}\n\n{1}", Response, base.ToString());
        }
    }

    /// <summary>
    /// An error answer whose body the service sent as a model, e.g. <see cref="ErrorModel"/>.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    internal class ContextApiException<TResult> : ContextApiException
    {
        public TResult Result { get; private set; }

        public ContextApiException(string message, int statusCode, string response, TResult result, System.Exception innerException)
            : base(message, statusCode, response, innerException)
        {
            Result = result;
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    internal class FileParameter
    {
        public FileParameter(System.IO.Stream data, string fileName)
        {
            Data = data;
            FileName = fileName;
        }

        public System.IO.Stream Data { get; private set; }

        public string FileName { get; private set; }
    }

    /// <summary>
    /// A binary answer; disposing it ends the response.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "13.15.10.0 (NJsonSchema v10.6.10.0 (Newtonsoft.Json v11.0.0.0))")]
    internal class FileResponse : System.IDisposable
    {
        private System.IDisposable _response;

        public System.IO.Stream Stream { get; private set; }

        public FileResponse(System.IO.Stream stream, System.IDisposable response)
        {
            Stream = stream;
            _response = response;
        }

        public void Dispose()
        {
            Stream?.Dispose();
            _response?.Dispose();
        }
    }
}
