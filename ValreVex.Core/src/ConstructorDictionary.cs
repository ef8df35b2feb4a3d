using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace ValreVex.Core
{
    /// <summary>
    /// This is a dictionary of type indexed constructors.
    /// </summary>
    [Serializable]
    public class ConstructorDictionary<TClass, TKey> : Dictionary<TKey, ConstructorInfo> where TClass : class
    {
        /// <summary>
        /// Create a constructor dictionary from serialization.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected ConstructorDictionary(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConstructorDictionary{TClass,TKey}"/> class.
        /// </summary>
        public ConstructorDictionary()
            : this(new Type[] { })
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConstructorDictionary{TClass,TKey}"/> class.
        /// </summary>
        public ConstructorDictionary(Assembly assembly)
            : this(new Type[] { }, assembly)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConstructorDictionary{TClass,TKey}"/> class.
        /// </summary>
        /// <param name="constructorParameters"></param>
        /// <remarks>
        /// This method reads the assembly of TClass to automatically build the appropriate constructors based on the input Type values.
        /// </remarks>
        public ConstructorDictionary(params Type[] constructorParameters)
            : this(constructorParameters, Assembly.GetAssembly(typeof(TClass)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConstructorDictionary{TClass,TKey}"/> class.
        /// </summary>
        /// <param name="constructorParameters"></param>
        /// <param name="assembly"></param>
        /// <remarks>
        /// This method reads the given assembly to automatically build the appropriate constructors based on the input Type values.
        /// </remarks>
        public ConstructorDictionary(Type[] constructorParameters, Assembly assembly) : this(constructorParameters, new Assembly[] { assembly }) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConstructorDictionary{TClass,TKey}"/> class.
        /// </summary>
        /// <param name="constructorParameters"></param>
        /// <param name="assemblies"></param>
        /// <remarks>
        /// This method reads the given assemblies to automatically build the appropriate constructors based on the input Type values.
        /// </remarks>
        public ConstructorDictionary(Type[] constructorParameters, IEnumerable<Assembly> assemblies)
        {
            // An empty parameter list picks out the public parameterless constructors.
            if (constructorParameters == null)
            {
                throw new ArgumentNullException("constructorParameters");
            }
            if (assemblies == null)
            {
                throw new ArgumentNullException("assemblies");
            }
            //Grab each assembly, and then all the types of that assembly.
            TypeDictionary = new Dictionary<Type, IList<TKey>>();
            // Callers name an assembly for each type they list; the parts that were separate
            // assemblies now build as one, so each assembly is read once.
            foreach (Assembly assembly in assemblies.Distinct())
            {
                // GetTypes throws ReflectionTypeLoadException if any type in the assembly fails to
                // load.
                foreach (var t in assembly.GetTypes())
                {
                    // In one assembly other kinds of types carry keys too (a flex node and a network
                    // both named "Archer"): only the types this dictionary makes count.
                    if (!typeof(TClass).IsAssignableFrom(t)) continue;
                    //Iterate over the attributes and find one that implements our interface.
                    foreach (Attribute a in t.GetCustomAttributes(false))
                    {
                        IDefinesConstructorDictionaryKey<TKey> definesKey = a as IDefinesConstructorDictionaryKey<TKey>;
                        if (definesKey != null)
                        {
                            //This attribute is of the correct type.
                            var constructor = t.GetConstructor(constructorParameters);
                            // Types that have a key attribute but no public constructor matching
                            // the parameters are skipped without any error.
                            if (constructor != null)
                            {
                                // Add throws ArgumentException if two types, or two attributes,
                                // give the same key.
                                base.Add(definesKey.DictionaryKey, constructor);
                                if (!TypeDictionary.ContainsKey(t))
                                {
                                    TypeDictionary.Add(t, new List<TKey>());
                                }
                                // A type can carry several key attributes, so one type can map to
                                // several keys.
                                TypeDictionary[t].Add(definesKey.DictionaryKey);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Create an instance of a type, based on the TKey.
        /// </summary>
        /// <param name="typeKey"></param>
        /// <returns></returns>
        public TClass CreateInstance(TKey typeKey)
        {
            return this.CreateInstance(typeKey, new object[] { });
        }

        /// <summary>
        /// Create an instance of a type, based on the TKey.
        /// </summary>
        /// <param name="typeKey"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public TClass CreateInstance(TKey typeKey, params object[] parameters)
        {
            TClass result = null;
            if (this.ContainsKey(typeKey))
            {
                // Invoke wraps exceptions thrown by the constructor in TargetInvocationException,
                // and 'as' turns an object that is not a TClass into null.
                result = this[typeKey].Invoke(parameters) as TClass;
            }
            // An unknown key returns null instead of throwing.
            return result;
        }

        /// <summary>
        /// Gets the Serialization information for this instance; e.g. <see cref="SerializationInfo"/>.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Gets a dictionary of types and the keys for that type.
        /// </summary>
        public IDictionary<Type, IList<TKey>> TypeDictionary { get; private set; }
    }
}
