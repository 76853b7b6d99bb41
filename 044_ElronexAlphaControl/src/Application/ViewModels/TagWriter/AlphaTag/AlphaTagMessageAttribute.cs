/*
 * Tags a row view model with the message type it handles. Match is true for an object of exactly
 * that type, or else defers to Attribute.Match.
 */
using System;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AlphaTag
{
    public class AlphaTagMessageAttribute : Attribute
    {
        public AlphaTagMessageAttribute(Type typeOfMessage)
        {
            this.TypeOfMessage = typeOfMessage;
        }

        public override bool Match(object obj)
        {
            return (obj != null && obj.GetType() == this.TypeOfMessage) || base.Match(obj);
        }

        public Type TypeOfMessage { get; private set; }
    }
}
