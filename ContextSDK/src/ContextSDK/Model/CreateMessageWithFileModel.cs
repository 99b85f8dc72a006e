/*
 * Serializable message input: text content plus one file's display name and path.
 */
using System;

namespace ContextSDK.Model
{
    [Serializable]
    public class CreateMessageWithFileModel
    {
        public string Content { get; set; }
        public string FileDisplayName { get; set; }
        public string FilePath { get; set; }
    }
}
