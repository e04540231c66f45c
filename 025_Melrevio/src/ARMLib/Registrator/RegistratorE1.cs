/*
 * Loads a serialized BE2704Events file and rebuilds the inherited Events list from it. Each event
 * is named through BE2704Events and gets its state from the name's prefix. Deserialization goes
 * through a private binder that only resolves whitelisted kinds of types from the core assemblies
 * or from the assembly defining BE2704Events.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Melrevio.Common;

namespace Melrevio.ARMLib.Registrator
{
    public class RegistratorE1 : ARM.Registrator.Registratorr
    {
        public BE2704Events Events2704 { get; private set; }

        /// <summary>
        /// A missing file returns at once and leaves InProcess as it was; otherwise InProcess is
        /// cleared at the end.
        /// </summary>
        public void UpdateReg(string fileName)
        {
            if (!System.IO.File.Exists(fileName)) return;

            using (System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open))
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new EventsBinder();
                // A result of any other type gives null, and then Events is left untouched.
                Events2704 = bf.Deserialize(fs) as BE2704Events;
            }

            if (Events2704 != null)
            {
                Events.Clear();

                foreach (var f in Events2704.Events)
                {
                    ARM.Registrator.RegEvent regEvent = new ARM.Registrator.RegEvent();
                    regEvent.Name = Events2704.GetEventText(f);

                    // Events without text are skipped.
                    if (regEvent.Name != null)
                    {
                        regEvent.DateTime = f.Time;
                        regEvent.Owner = this;
                        // State is 1 when the name starts with the prefix shown, otherwise 0.
                        regEvent.State = (uint)(regEvent.Name.StartsWith("Вкл") ? 1 : 0);

                        Events.Add(regEvent);
                    }
                }
            }

            InProcess = false;
        }

        private sealed class EventsBinder : SerializationBinder
        {
            /// <summary>
            /// Throws SerializationException for any assembly outside the three named ones, or for
            /// any type that fails to load or fails IsAllowed.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                var name = new AssemblyName(assemblyName).Name;
                if (name != "mscorlib" && name != "System" && name != typeof(BE2704Events).Assembly.GetName().Name)
                    throw new SerializationException(typeName);
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !IsAllowed(type))
                    throw new SerializationException(typeName);
                return type;
            }

            /// <summary>
            /// Arrays are judged by their element type. Generic types from
            /// System.Collections.Generic or Nullable pass only when every type argument does.
            /// Anything else not listed is refused.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                if (type.IsArray)
                    return IsAllowed(type.GetElementType());
                if (type.Assembly == typeof(BE2704Events).Assembly)
                    return true;
                if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(DateTime)
                    || type == typeof(decimal) || type == typeof(TimeSpan) || type == typeof(Guid))
                    return true;
                if (type.IsGenericType && (type.Namespace == "System.Collections.Generic" || type.GetGenericTypeDefinition() == typeof(Nullable<>)))
                {
                    foreach (Type arg in type.GetGenericArguments())
                        if (!IsAllowed(arg))
                            return false;
                    return true;
                }
                return false;
            }
        }
    }
}
