// Stand-in for the Corgi Engine's InformationAttribute (MoreMountains.Tools): the inspector note put on a field; it
// keeps its message and kind, as nothing is drawn here.
using System;

namespace MoreMountains.Tools
{
    [AttributeUsage(AttributeTargets.Field)]
    public class InformationAttribute : Attribute
    {
        public enum InformationType
        {
            Info
        }

        public string Message;
        public InformationType Type;
        public bool MessageAfterProperty;

        public InformationAttribute(string message, InformationType type, bool messageAfterProperty)
        {
            Message = message;
            Type = type;
            MessageAfterProperty = messageAfterProperty;
        }
    }
}
