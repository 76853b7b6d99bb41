/*
 * Message that carries an ordered list of arbitrary payload objects; ToString names their types,
 * while stream Read and Write throw NotSupportedException, so encoding must happen elsewhere.
 */
using System.Collections.Generic;
using Elronex.Device.Base;
using System.Linq;
using System.Text;
using Elronex.Library.Extensions;
using System;
using System.IO;

namespace Elronex.Device.AlphaBase.Messages
{
    public class AlphaBaseMessage : Message
    {
        public AlphaBaseMessage()
        {
        }

        public AlphaBaseMessage(Object obj)
        {
            Add(obj);
        }

        private IList<Object> _objects = new List<object>();
        public IEnumerable<object> Objects { get { return _objects; } }

        public void Add(object obj)
        {
            _objects.Add(obj);
        }

        public void AddRange(IEnumerable<object> obj)
        {
            obj.ForEach(o => _objects.Add(o));
        }

        /// <summary>
        /// Empty list gives this type's name; otherwise one indented type name per object, and Trim
        /// strips the first line's indent and the final newline.
        /// </summary>
        public override string ToString()
        {
            var builder = new StringBuilder();

            if (!Objects.Any())
            {
                builder.AppendLine(GetType().Name);
            }

            foreach (var obj in Objects)
            {
                builder.AppendLine("   " + obj.GetType().Name);
            }

            return builder.ToString().Trim();
        }

        public override void Write(Stream stream)
        {
            throw new NotSupportedException("method Write not supported for AlphaBase messages -> see serializer for further information");
        }

        public override void Read(Stream stream)
        {
            throw new NotSupportedException("method Read not supported for AlphaBase messages -> see deserializer for further information");
        }


    }
}
