namespace Context.Api
{
    using System = global::System;

    internal static class StreamExtensions
    {
        public const int DEFAULT_BUFFER_SIZE = 80000;
        public static void Ctx_Rewind(this System.IO.Stream stream)
        {
            stream.Seek(0, System.IO.SeekOrigin.Begin);
        }
        public static async System.Threading.Tasks.Task<long> Ctx_ReadFromAsync(this System.IO.Stream mySelf, System.IO.Stream sourceStream, long count = long.MaxValue, int bufferSize = DEFAULT_BUFFER_SIZE)
        {
            var writtenCount = 0L;
            var buffer = new byte[bufferSize];
            var remainingSize = sourceStream.Length - sourceStream.Position;
            if (count < remainingSize)
                remainingSize = count;
            while (remainingSize > 0)
            {
                var sizeToRead = bufferSize;
                if (sizeToRead > remainingSize)
                    sizeToRead = (int)remainingSize;
                var bytesRead = await sourceStream.ReadAsync(buffer, 0, sizeToRead);
                if (bytesRead > 0)
                {
                    await mySelf.WriteAsync(buffer, 0, bytesRead);
                    writtenCount += bytesRead;
                    remainingSize -= bytesRead;
                }
                else break;
            }
            return writtenCount;
        }
    }
}

#pragma warning disable // Disable all warnings

namespace Context.Api {
	using System = global::System;

	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.5.2.0 (Newtonsoft.Json v11.0.0.0)")]
    internal class FileModel
    {
        [Newtonsoft.Json.JsonProperty("displayName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [System.ComponentModel.DataAnnotations.StringLength(256)]
        public string DisplayName { get; set; }
        [Newtonsoft.Json.JsonProperty("fileName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [System.ComponentModel.DataAnnotations.StringLength(256)]
        public string FileName { get; set; }
        [Newtonsoft.Json.JsonProperty("size", Required = Newtonsoft.Json.Required.Always)]
        public long Size { get; set; }
        [System.Obsolete]
        [Newtonsoft.Json.JsonProperty("chunked", Required = Newtonsoft.Json.Required.Always)]
        public bool Chunked { get; set; }
        [Newtonsoft.Json.JsonProperty("checkSum", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string CheckSum { get; set; }
        [Newtonsoft.Json.JsonProperty("text", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [System.ComponentModel.DataAnnotations.StringLength(876)]
        public string Text { get; set; }
        [Newtonsoft.Json.JsonProperty("referenceGuId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ReferenceGuId { get; set; }
        [Newtonsoft.Json.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties; }
            set { _additionalProperties = value; }
        }
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties = new System.Collections.Generic.Dictionary<string, object>();
    }
    
}

#pragma warning restore  // Enable all warnings
