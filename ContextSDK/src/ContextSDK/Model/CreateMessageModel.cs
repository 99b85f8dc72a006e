/*
 * Serializable model that holds one string, Content, for creating a message.
 */
using System;

namespace ContextSDK.Model
{
    [Serializable]
    public class CreateMessageModel
    {
        public string Content { get; set; }
    }
}
