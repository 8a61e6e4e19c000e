using System;
using System.Reflection;

using Torvomex.Library;

namespace AllBenchEUI.TestDataTypes
{
    /// <summary>
    /// A single value of type T (string, int, double, bool or an SI quantity) stored at Xpath.
    /// SI quantities are written as "number unit" (ToStringTagId) so GetValue can parse them back.
    /// </summary>
    public class GenericEntity<T> : Entity
    {
        /// <summary>The value read from or written to the file.</summary>
        public T Entity { get; set; }

        public GenericEntity()
            : this(default(T))
        {
        }

        public GenericEntity(T value)
        {
            Entity = value;
        }

        /// <summary>
        /// Addresses the element "name" in the indexed section, e.g. ("General", 1, "TypeID",
        /// FT.None) gives "/General[@General='1']/TypeID".
        /// </summary>
        public GenericEntity(string section, int index, string name, FT type)
            : this(default(T), section, index, name, type)
        {
        }

        public GenericEntity(T value, string section, int index, string name, FT type)
        {
            Entity = value;
            Xpath = "/" + section + "[@" + section + "='" + index + "']/" + name + Type(type);
        }

        public override void Write()
        {
            if (XDoc != null)
            {
                XDoc.SetValue(Xpath, ToText(Entity));
            }
        }

        /// <summary>
        /// A missing node gives the default of T (null for a string), so an absent signature or
        /// language is seen as such; a value that cannot be parsed still throws.
        /// </summary>
        public override void Read()
        {
            if (XDoc != null)
            {
                try
                {
                    Entity = XDoc.GetValue<T>(Xpath);
                }
                catch (NullReferenceException)
                {
                    Entity = default(T);
                }
            }
        }

        private static string ToText(T value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            // SI quantities carry their untranslated unit name.
            MethodInfo tagId = typeof(T).GetMethod("ToStringTagId", System.Type.EmptyTypes);
            if (tagId != null)
            {
                return (string)tagId.Invoke(value, null);
            }
            return value.ToString();
        }
    }
}
