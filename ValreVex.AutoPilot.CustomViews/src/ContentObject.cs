/*
 * Holds a custom view's saved content as two strings and converts it to and from components and
 * XML. Code is an indented JSON list of per-component data objects, and Resources is base64 text
 * of a binary resource blob. EncodeComponents copies each component's public properties into a
 * matching "…Data" object and serializes the list. DecodeComponents reverses that, restricting
 * "$type" names through ViewDataBinder, and appends a CustomViewExtents control when none was
 * stored. LoadFromXml and SaveToXml move both strings through the "code" and "resources" child
 * elements, while the nested site, container, host and serialization-manager classes supply the
 * services a CodeDom designer serialization pass asks for.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Xml;
using ValreVex.AutoPilot.Charts;
using ValreVex.AutoPilot.CustomViews.UI;
using ValreVex.Core.ApplicationEvents;
using ValreVex.Core.UI.Design;
using System.Runtime.Remoting;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.CodeDom;
using Newtonsoft.Json;
using System.Reflection;
using System.Net;
using System.Diagnostics;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace ValreVex.AutoPilot.CustomViews
{
	/// <summary>
	/// Code and Resources are the whole persisted state; Dirty is set only when decoding had to add
	/// missing extents, and SaveToXml clears it.
	/// </summary>
	[Serializable]
	public class ContentObject
	{
		private const string RootComponentName = "ContentObject";
		/// <summary>
		/// LoadFromXml reads and SaveToXml writes these element names, so both must keep using the
		/// same constants or saved views will not reload.
		/// </summary>
		private const string CodeElementName = "code";
		private const string ResourcesElementName = "resources";

		private const CategorizedToolboxItemAttribute.AllowedProduct allowedProduct = CategorizedToolboxItemAttribute.AllowedProduct.Desktop;




		private class IPAddressConverter : JsonConverter
		{
			public override bool CanConvert(Type objectType)
			{
				return (objectType == typeof(IPAddress));
			}
			public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
			{
				IPAddress ip = (IPAddress)value;
				writer.WriteValue(ip.ToString());
			}

			public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
			{
				JToken jtoken = JToken.Load(reader);
				// Text that is not a valid address makes IPAddress.Parse throw, and
				// DecodeComponents turns that into a FileLoadException.
				IPAddress ip = IPAddress.Parse(jtoken.Value<string>());
				return ip;
			}

		}

		/// <summary>
		/// TypeNameHandling.Auto stores "$type" names in the JSON, and each one is resolved through
		/// BindToType, so any named type outside the view-data rules stops deserialization with an
		/// exception instead of being created.
		/// </summary>
		private class ViewDataBinder : DefaultSerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				Type type = base.BindToType(assemblyName, typeName);
				if (type == null || !IsViewDataType(type))
				{
					throw new JsonSerializationException("Type is not permitted in view data: " + typeName);
				}
				return type;
			}

			/// <summary>
			/// Arrays are judged by their element type, and generic types need every type argument
			/// allowed. For example, List&lt;int[]&gt; passes because int is primitive and
			/// List&lt;&gt; comes from the core library assembly. A generic type defined elsewhere
			/// still falls through to the assembly test at the end.
			/// </summary>
			private static bool IsViewDataType(Type type)
			{
				if (type.IsArray)
				{
					return IsViewDataType(type.GetElementType());
				}
				if (type.IsGenericType)
				{
					foreach (Type argument in type.GetGenericArguments())
					{
						if (!IsViewDataType(argument))
						{
							return false;
						}
					}
					Type definition = type.GetGenericTypeDefinition();
					if (definition.Assembly == typeof(List<>).Assembly)
					{
						return true;
					}
				}
				if (type.IsPrimitive || type == typeof(string))
				{
					return true;
				}
				// Non-generic, non-primitive types pass only when they are declared in the
				// assembly that holds the view data classes or in this one.
				return type.Assembly == typeof(CustomViewComponentBaseData).Assembly ||
					type.Assembly == typeof(ContentObject).Assembly;
			}
		}

		private class IPEndPointConverter : JsonConverter
		{
			public override bool CanConvert(Type objectType)
			{
				return (objectType == typeof(IPEndPoint));
			}
			public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
			{
				IPEndPoint ep = (IPEndPoint)value;
				writer.WriteStartObject();
				writer.WritePropertyName("Address");
				serializer.Serialize(writer, ep.Address);
				writer.WritePropertyName("Port");
				writer.WriteValue(ep.Port);
				writer.WriteEndObject();
			}

			public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
			{
				JObject jtoken = JObject.Load(reader);
				// Both "Address" and "Port" keys must be present; a missing key leaves the indexer
				// returning null before the conversion.
				IPAddress ip = jtoken["Address"].ToObject<IPAddress>(serializer);
				int port = jtoken["Port"].Value<int>();
				return new IPEndPoint(ip, port);
			}

		}


		/// <summary>
		/// Site that ContentContainer.Add gives to unsited components. It forwards service requests
		/// to the provider but answers ITypeDescriptorFilterService itself, wrapping any filter the
		/// provider already had.
		/// </summary>
		private class SimpleSite : ISite, IServiceProvider, ITypeDescriptorFilterService
		{
			private ITypeDescriptorFilterService m_innerFilter;

			private IContainer m_container;

			private IServiceProvider m_provider;

			private IComponent m_component;

			private string m_name;

			public SimpleSite(IContainer container, IServiceProvider provider, IComponent component, string name)
			{
				m_container = container;
				m_provider = provider;
				m_component = component;
				m_name = name;
			}

			public IComponent Component
			{
				get
				{
					return m_component;
				}
			}

			public IContainer Container
			{
				get
				{
					return m_container;
				}
			}

			/// <summary>
			/// Components sited here always see DesignMode as true.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Don't Care", "CA1822",
				Justification = "No No No! This must return true, I don't care what you say.")]
			public bool DesignMode
			{
				get
				{
					return true;
				}
			}

			public string Name
			{
				get
				{
					return m_name;
				}
				set
				{
					m_name = value;
				}
			}

			/// <summary>
			/// The first request for the filter service caches the provider's filter, or this site
			/// when the provider has none. The Filter methods rely on that cached value, so the
			/// service must be requested before they run.
			/// </summary>
			public object GetService(Type t)
			{
				if (t != typeof(ITypeDescriptorFilterService))
				{
					return m_provider.GetService(t);
				}
				else if (m_innerFilter == null)
				{
					m_innerFilter = (ITypeDescriptorFilterService)m_provider.GetService(t);
					if (m_innerFilter == null)
					{
						m_innerFilter = this;
					}
				}
				return this;
			}

			/// <summary>
			/// Returns true with no inner filter, otherwise passes on the inner filter's answer
			/// about whether the filtered set may be cached.
			/// </summary>
			public bool FilterAttributes(IComponent component, IDictionary attributes)
			{
				return m_innerFilter == this || m_innerFilter.FilterAttributes(component, attributes);
			}

			public bool FilterEvents(IComponent component, IDictionary events)
			{
				return m_innerFilter == this || m_innerFilter.FilterEvents(component, events);
			}

			/// <summary>
			/// After any inner filter runs, each read-only property descriptor is swapped for a
			/// copy marked ReadOnlyAttribute.No, making it writable here. Returning false stops
			/// TypeDescriptor from caching this per-site result.
			/// </summary>
			public bool FilterProperties(IComponent component, IDictionary properties)
			{
				if (m_innerFilter != this)
				{
					m_innerFilter.FilterProperties(component, properties);
				}

				// Now determine if there are any properties that are read only
				List<PropertyDescriptor> replacements = new List<PropertyDescriptor>();
				foreach (DictionaryEntry entry in properties)
				{
					PropertyDescriptor desc = (PropertyDescriptor)entry.Value;
					if (desc.IsReadOnly)
					{
						replacements.Add(TypeDescriptor.CreateProperty(
							desc.ComponentType, desc, ReadOnlyAttribute.No));
					}
				}

				// The replacements are applied only after enumeration ends, because the dictionary
				// cannot be changed while it is being enumerated.
				foreach (PropertyDescriptor desc in replacements)
				{
					properties[desc.Name] = desc;
				}
				return false;
			}
		}

		/// <summary>
		/// Container kept as a plain list that is itself a Component; its attribute makes CodeDom
		/// serialization use ContentCodeDomSerializer for it.
		/// </summary>
		[DesignerSerializer(typeof(ContentCodeDomSerializer), typeof(CodeDomSerializer))]
		public class ContentContainer : Component, IContainer
		{
			private IServiceProvider m_serviceProvider;

			private List<IComponent> m_components;

			public ContentContainer(IServiceProvider serviceProvider, IEnumerable<IComponent> components)
			{
				m_serviceProvider = serviceProvider;
				m_components = new List<IComponent>(components);
			}

			/// <summary>
			/// Returns null when the container was built without a provider.
			/// </summary>
			protected override object GetService(Type service)
			{
				if (m_serviceProvider != null)
				{
					return m_serviceProvider.GetService(service);
				}
				return null;
			}

			public ComponentCollection Components
			{
				get
				{
					// Each call returns a fresh snapshot array, so later Add or Remove calls do
					// not change a collection already handed out.
					return new ComponentCollection(m_components.ToArray());
				}
			}

			public void Remove(IComponent component)
			{
				m_components.Remove(component);
			}

			/// <summary>
			/// A null name or component is ignored, which makes IContainer.Add a no-op. A component
			/// is listed once, and it gets a SimpleSite only if it has no site yet, so one already
			/// sited elsewhere keeps its old name. Add(c, "Label_0") lists c and sites it as
			/// Label_0.
			/// </summary>
			public void Add(IComponent component, string name)
			{
				if (name == null || component == null)
				{
					return;
				}

				if (!m_components.Contains(component))
				{
					m_components.Add(component);
				}
				if (component.Site == null)
				{
					component.Site = new SimpleSite(this, m_serviceProvider, component, name);
				}
			}

			void IContainer.Add(IComponent component)
			{
				Add(component, null);
			}
		}

		/// <summary>
		/// Serialization manager for one ContentContainer; the constructor hooks ResolveName so the
		/// name "components" resolves to that container.
		/// </summary>
		public class ContentSerializationManager : DesignerSerializationManager
		{
			private IContainer m_container;

			public ContentSerializationManager(IServiceProvider serviceProvider, IContainer container) : base(serviceProvider)
			{
				m_container = container;
				((IDesignerSerializationManager)this).ResolveName += ResolveContainerName;
			}

			/// <summary>
			/// Each component other than the container must already be sited, because its site name
			/// is registered through SetName before the root serializer runs, and references to it
			/// serialize under that name.
			/// </summary>
			public CodeTypeDeclaration Serialize()
			{
				foreach (IComponent comp in m_container.Components)
				{
					if (comp == m_container)
					{
						continue;
					}
					((IDesignerSerializationManager)this).SetName(comp, comp.Site.Name);
				}
				CodeDomSerializer rootSerializer = (CodeDomSerializer)((IDesignerSerializationManager)this).GetSerializer(typeof(Component), typeof(CodeDomSerializer));
				Stopwatch stopWatch = new Stopwatch();
				stopWatch.Start();
				object serialized = rootSerializer.Serialize(this, m_container);
				stopWatch.Stop();
				// Raises SessionDisposed so handlers holding per-serialization state can release
				// it before the result is returned.
				OnSessionDisposed(EventArgs.Empty);
				return (CodeTypeDeclaration)serialized;
			}

			/// <summary>
			/// A request for the container's own type reuses the designer host's root component, so
			/// an IDesignerHost service must be available. Other types are built by the base class.
			/// Named instances created with addToContainer are added to the container under that
			/// name, which also gives them a SimpleSite.
			/// </summary>
			protected override object CreateInstance(Type type, ICollection arguments, string name, bool addToContainer)
			{
				object instance = null;
				if (type == m_container.GetType())
				{
					instance = ((IDesignerHost)GetService(typeof(IDesignerHost))).RootComponent;
				}
				if (instance == null)
				{
					instance = base.CreateInstance(type, arguments, name, addToContainer);
				}
				if (name != null && addToContainer)
				{
					if (instance is IComponent)
					{
						m_container.Add((IComponent)instance, name);
					}
				}
				return instance;
			}

			// GetInstance is not virtual here: the base raises ResolveName for a name it does not hold.
			private void ResolveContainerName(object sender, ResolveNameEventArgs e)
			{
				// Only "components" is resolved here; any other name stays unresolved by this
				// handler.
				if (e.Name.Equals("components"))
				{
					e.Value = m_container;
				}
			}

			protected override Type GetType(string typeName)
			{
				// The container's full type name, which for this nested class contains a '+', maps
				// straight to its runtime type without a general type search.
				if (typeName == m_container.GetType().FullName)
				{
					return m_container.GetType();
				}
				return base.GetType(typeName);
			}
		}

		// NOTE: The deserializer serializes the container itself expecting
		//  the property "Components" to return the contained components.
		//  By default IContainer (Container) doesn't have a Components
		//  property thus we need to add one.
		// NOTE: We would technically be okay to serialize Container objects
		//  without this property.  However if the serialized root component
		//  existed in one of the techical Container objects provided by the
		//  .NET Framework we'd break.
		public class FakeRootComponent : Component
		{
			private ComponentCollection m_components;

			public FakeRootComponent()
			{
				// The collection is created empty and never changes, so the root reports no
				// contained components.
				m_components = new ComponentCollection(new IComponent[0]);
			}

			public ComponentCollection Components
			{
				get
				{
					return m_components;
				}
			}
		}

		/// <summary>
		/// Serializing a ContentContainer yields an empty statement collection, and deserializing
		/// yields null, so the container adds no code of its own.
		/// </summary>
		public class ContentCodeDomSerializer : CodeDomSerializer
		{
			public override object Deserialize(IDesignerSerializationManager manager, object codeObject)
			{
				return null;
			}

			public override object Serialize(IDesignerSerializationManager manager, object value)
			{
				return new CodeStatementCollection();
			}
		}

		/// <summary>
		/// Minimal IDesignerHost: only Container and RootComponent return values, and every other
		/// member throws NotSupportedException. The provider given to the constructor is passed to
		/// the base class.
		/// </summary>
		private class FakeDesignerHost : ServiceContainerBase, IDesignerHost
		{
			private Container m_container = new Container();

			/// <summary>
			/// ContentSerializationManager.CreateInstance hands this FakeRootComponent out when
			/// asked for the container type.
			/// </summary>
			private Component m_rootComponent = new FakeRootComponent();

			public FakeDesignerHost(IServiceProvider serviceProvider)
				: base(serviceProvider)
			{
				TransactionOpening = null;
			}

			public event EventHandler TransactionOpening;

			public event EventHandler TransactionOpened;

			public event EventHandler LoadComplete;

			public event EventHandler Activated;

			public event EventHandler Deactivated;

			public event DesignerTransactionCloseEventHandler TransactionClosed;

			public event DesignerTransactionCloseEventHandler TransactionClosing;

			private void FakeEventUsage()
			{
				// NOTE: This is weird.  We don't access these event handlers at all.
				//  However we must create something to eliminate the compile warnings.
				TransactionOpening(this, EventArgs.Empty);
				TransactionOpened(this, EventArgs.Empty);
				TransactionClosing(this, new DesignerTransactionCloseEventArgs(false, true));
				TransactionClosed(this, new DesignerTransactionCloseEventArgs(false, true));
				LoadComplete(this, EventArgs.Empty);
				Activated(this, EventArgs.Empty);
				Deactivated(this, EventArgs.Empty);
			}

			public IContainer Container
			{
				get
				{
					return m_container;
				}
			}

			public IDesigner GetDesigner(IComponent component)
			{
				throw new NotSupportedException();
			}

			public bool Loading
			{
				get
				{
					throw new NotSupportedException();
				}
			}

			public IComponent CreateComponent(Type componentClass, string name)
			{
				throw new NotSupportedException();
			}

			IComponent IDesignerHost.CreateComponent(Type componentClass)
			{
				throw new NotSupportedException();
			}

			public bool InTransaction
			{
				get
				{
					throw new NotSupportedException();
				}
			}

			public string TransactionDescription
			{
				get
				{
					throw new NotSupportedException();
				}
			}

			public void DestroyComponent(IComponent component)
			{
				throw new NotSupportedException();
			}

			public void Activate()
			{
				throw new NotSupportedException();
			}

			public string RootComponentClassName
			{
				get
				{
					throw new NotSupportedException();
				}
			}

			public Type GetType(string typeName)
			{
				throw new NotSupportedException();
			}

			public DesignerTransaction CreateTransaction(string description)
			{
				throw new NotSupportedException();
			}

			DesignerTransaction IDesignerHost.CreateTransaction()
			{
				throw new NotSupportedException();
			}

			public IComponent RootComponent
			{
				get
				{
					return m_rootComponent;
				}
			}
		}

		/// <summary>
		/// Every lookup returns null and every ShowCode returns false, so designer code asking to
		/// bind events gets no properties, methods or names.
		/// </summary>
		private class FakeEventBindingService : IEventBindingService
		{
			public PropertyDescriptor GetEventProperty(EventDescriptor e)
			{
				return null;
			}

			public ICollection GetCompatibleMethods(EventDescriptor e)
			{
				return null;
			}

			public PropertyDescriptorCollection GetEventProperties(EventDescriptorCollection events)
			{
				return null;
			}

			public bool ShowCode(IComponent component, EventDescriptor e)
			{
				return false;
			}

			bool IEventBindingService.ShowCode(int lineNumber)
			{
				return false;
			}

			bool IEventBindingService.ShowCode()
			{
				return false;
			}

			public EventDescriptor GetEvent(PropertyDescriptor property)
			{
				return null;
			}

			public string CreateUniqueMethodName(IComponent component, EventDescriptor e)
			{
				return null;
			}
		}

		/// <summary>
		/// Collects resources in memory. ResourceWriter writes to the buffer only when Generate
		/// runs, so Content shows the resources only after that.
		/// </summary>
		private class ContentResourceWriter : IResourceWriter
		{
			private MemoryStream m_buffer;
			private ResourceWriter m_writer;

			public ContentResourceWriter()
			{
				m_buffer = new MemoryStream();
				m_writer = new ResourceWriter(m_buffer);
			}

			public string Content
			{
				get
				{
					// Base64 text is split into 80-character lines with no trailing newline. A
					// 200-character result gives lines of 80, 80 and 40 characters, and an exact
					// 160 gives two full lines. The capacity reserves room for the line breaks.
					string result = Convert.ToBase64String(m_buffer.ToArray());
					if (result.Length <= 80)
					{
						return result;
					}
					else
					{
						System.Text.StringBuilder sb = new System.Text.StringBuilder(result.Length + result.Length / 80 * 3);
						int i = 0;
						for (; i < result.Length - 80; i += 80)
						{
							sb.Append(result, i, 80);
							sb.Append(Environment.NewLine);
						}
						sb.Append(result, i, result.Length - i);
						return sb.ToString();
					}
				}
			}

			public void Close()
			{
				m_writer.Close();
			}

			public void AddResource(string name, byte[] value)
			{
				m_writer.AddResource(name, value);
			}

			void IResourceWriter.AddResource(string name, object value)
			{
				m_writer.AddResource(name, value);
			}

			void IResourceWriter.AddResource(string name, string value)
			{
				m_writer.AddResource(name, value);
			}

			public void Generate()
			{
				m_writer.Generate();
			}

			/// <summary>
			/// The writer is disposed before the buffer it writes into.
			/// </summary>
			public void Dispose()
			{
				m_writer.Dispose();
				m_buffer.Dispose();
			}
		}

		// Ths implements a resource service that writes to a memory stream
		private class ContentResourceService : IResourceService, IDisposable
		{
			private ContentResourceWriter m_writer = new ContentResourceWriter();
			public ContentResourceService()
			{
			}
			public ContentResourceWriter Writer
			{
				get
				{
					return m_writer;
				}
			}
			public System.Resources.IResourceReader GetResourceReader(System.Globalization.CultureInfo info)
			{
				// This is not called because we always create new content and don't modify
				//  existing content.
				return null;
			}
			public System.Resources.IResourceWriter GetResourceWriter(System.Globalization.CultureInfo info)
			{
				// NOTE: We ignore the culture provided.  This is a content file and it doesn't support resources for
				//  different cultures (or any for that matter.
				return m_writer;
			}
			/// <summary>
			/// The finalizer path passes false, so the writer, a managed object, is disposed only
			/// through an explicit Dispose call.
			/// </summary>
			public void Dispose()
			{
				GC.SuppressFinalize(this);
				Dispose(true);
			}
			protected void Dispose(bool disposing)
			{
				if (disposing)
				{
					m_writer.Dispose();
				}
			}
			~ContentResourceService()
			{
				Dispose(false);
			}
		}

		/// <summary>
		/// JSON text from EncodeComponents or whatever LoadFromXml read; null means no content.
		/// </summary>
		public string Code { get; private set; }

		/// <summary>
		/// Base64 text of a binary resource blob, or null when there are none.
		/// </summary>
		public string Resources { get; private set; }

		public bool Dirty { get; private set; }

		/// <summary>
		/// Layers a fake designer host and a fake event binding service over the global provider.
		/// The host is given the new container itself as its provider, so its requests also see
		/// those two services.
		/// </summary>
		private static IServiceContainer CreateServices()
		{
			ServiceContainer newServices = new ServiceContainer(GlobalServiceProvider.ServiceProvider);
			newServices.AddService(typeof(IDesignerHost), new FakeDesignerHost(newServices));
			newServices.AddService(typeof(IEventBindingService), new FakeEventBindingService());
			return newServices;
		}

		public ContentObject()
		{
		}

		/// <summary>
		/// Only Code is replaced; Resources keep their current value.
		/// </summary>
		public void EncodeComponents(ICollection<IComponent> components)
		{
			EncodeComponentsFromDataObjects(components);
		}

		private JsonSerializerSettings GetJsonSerializerSettings()
		{
			// Each list element is declared as CustomViewComponentBaseData, so Auto writes a
			// "$type" naming its concrete data class, and decoding depends on that to rebuild the
			// right control. Null properties are omitted.
			JsonSerializerSettings jss = new JsonSerializerSettings
			{
				TypeNameHandling = TypeNameHandling.Auto,
				Formatting = Newtonsoft.Json.Formatting.Indented,
				NullValueHandling = NullValueHandling.Ignore,
				Binder = new ViewDataBinder(),
				Converters = { new IPAddressConverter(), new IPEndPointConverter() }
			};
			return jss;
		}

		private void EncodeComponentsFromDataObjects(ICollection<IComponent> components)
		{
			// Code is cleared first, so if encoding throws, it stays null rather than keeping the
			// earlier content.
			Code = null;

			List<CustomViewComponentBaseData> serializationObjects = new List<CustomViewComponentBaseData>();

			JsonSerializerSettings jss = GetJsonSerializerSettings();

			// The loop casts every component to CustomViewComponentBase, so any other component
			// type makes this method throw InvalidCastException.
			foreach (CustomViewComponentBase comp in components)
			{
				ObjectHandle dataObjectHandle = null;
				try
				{
					// The data class is found by name: a WebPage component needs
					// ValreVex.AutoPilot.CustomViews.UI.WebPageData in the assembly that holds the views.
					// Components without one are logged and left out.
					dataObjectHandle = Activator.CreateInstance(typeof(CustomViewComponentBaseData).Assembly.FullName, "ValreVex.AutoPilot.CustomViews.UI." + comp.GetType().Name + "Data");
				}
				catch (Exception) { }
				if (dataObjectHandle == null)
				{
					ApplicationLog.WriteEntry(EventLogEntryType.Warning, "Could not find class " + comp.GetType().Name + "Data");
					continue;
				}
				else
				{
					CustomViewComponentBaseData dataObject = (CustomViewComponentBaseData)dataObjectHandle.Unwrap();
					comp.BeginInit();
					foreach (PropertyInfo pInfo in dataObject.GetType().GetProperties())
					{
						// Every declaration of the property along the component's type chain is
						// read and written in turn, most derived first. When a derived class hides
						// a base property, the base value is written last and wins. A failed get
						// or set leaves the data property as it was.
						foreach (PropertyInfo source in GetAllProperties(comp.GetType(), pInfo.Name))
						{
							try
							{
								object value = source.GetValue(comp, null);
								pInfo.SetValue(dataObject, value, null);
							}
							catch (Exception)
							{
							}
						}
					}
					comp.EndInit();
					serializationObjects.Add(dataObject);
				}
			}

			string jsonContent = JsonConvert.SerializeObject(serializationObjects, jss);
			Code = jsonContent;
		}

		/// <summary>
		/// Walks from the given type up to object, collecting the public instance property of that
		/// name declared at each level. If C derives from B, B derives from A, and both C and A
		/// declare Text, the result is [C.Text, A.Text]. It is empty when no level declares it.
		/// </summary>
		static List<PropertyInfo> GetAllProperties(Type type, string name)
		{
			List<PropertyInfo> result = new List<PropertyInfo>();
			while (type != null)
			{
				PropertyInfo currentProperty = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (currentProperty != null)
				{
					result.Add(currentProperty);
				}
				type = type.BaseType;
			}
			return result;
		}

		private ICollection<IComponent> DecodeComponentsFromDataObjects(bool addControls)
		{
			ICollection<IComponent> results = new List<IComponent>();

			int nameIncrement = 0;
			string controlType = "Unknown";
			List<CustomViewComponentBaseData> serializedObjects = new List<CustomViewComponentBaseData>();
			JsonSerializerSettings jss = GetJsonSerializerSettings();
			// Every "$type" name passes through ViewDataBinder here; an empty list "[]" decodes to
			// no controls, and then only the extents object is added.
			List<CustomViewComponentBaseData> baseDataObjects = JsonConvert.DeserializeObject<List<CustomViewComponentBaseData>>(Code, jss);
			bool hasExtentsObject = false;

			foreach (CustomViewComponentBaseData baseData in baseDataObjects)
			{
				ObjectHandle controlObject = null;
				CustomViewComponentBase cvcControl;
				bool isToolBoxVisible;
				try
				{
					string baseDataTypeName = baseData.GetType().Name;
					// Drops the last "Data" from the data class name, so "WebPageData" becomes
					// "WebPage". A name without "Data" makes Substring throw, which the catch
					// swallows, and that entry is skipped.
					controlType = baseDataTypeName.Substring(0, baseDataTypeName.LastIndexOf("Data"));

					if (!addControls && controlType == "WebPage")
					{
						continue;
					}
					// This flag is set from the data entry alone, before the control itself is
					// created.
					if (controlType == "CustomViewExtents")
					{
						hasExtentsObject = true;
					}
					controlObject = Activator.CreateInstance(typeof(CustomViewComponentBaseData).Assembly.FullName, "ValreVex.AutoPilot.CustomViews.UI." + controlType);
				}
				catch (Exception) { }
				if (controlObject != null)
				{
					cvcControl = (CustomViewComponentBase)controlObject.Unwrap();
					cvcControl.BeginInit();
					foreach (PropertyInfo pInfo in baseData.GetType().GetProperties())
					{
						// BaseSize is never copied back, so the control keeps its own value for
						// it.
						if (pInfo.Name == "BaseSize")
							continue;
						foreach (PropertyInfo dest in GetAllProperties(cvcControl.GetType(), pInfo.Name))
						{
							if (dest != null)
							{
								try
								{
									object value = pInfo.GetValue(baseData, null);
									dest.SetValue(cvcControl, value, null);
								}
								catch (Exception)
								{
									continue;
								}
							}
							else
							{
								ApplicationLog.WriteEntry(EventLogEntryType.Warning, "Unable to set propery: " + pInfo.Name);
								continue;
							}
						}
					}
					cvcControl.EndInit();
					// One counter is shared by all types and advances only for created controls,
					// including ones the toolbox test then drops. Label, WebPage and Label decode
					// as Label_0, WebPage_1 and Label_2.
					cvcControl.Name = controlType + "_" + nameIncrement++;
					// A control is returned only if some CategorizedToolboxItemAttribute on it or
					// its bases names All, WebDesktop or Desktop. Without such an attribute, it is
					// built but left out.
					object[] attributes = cvcControl.GetType().GetCustomAttributes(typeof(CategorizedToolboxItemAttribute), true);
					isToolBoxVisible = false;
					foreach (CategorizedToolboxItemAttribute attri in attributes)
					{
						if ((attri.Product == CategorizedToolboxItemAttribute.AllowedProduct.All) ||
							(attri.Product == CategorizedToolboxItemAttribute.AllowedProduct.WebDesktop) ||
							(attri.Product == CategorizedToolboxItemAttribute.AllowedProduct.Desktop))
						{
							isToolBoxVisible = true;
							break;
						}
					}
					if (isToolBoxVisible)
					{
						results.Add(cvcControl);
					}
				}
			}
			if (!hasExtentsObject)
			{
				// A view saved before extents were stored gets them here, so its file is out of
				// date: Dirty tells the editor to write it again in the current form.
				Dirty = true;
				// The extents object takes the next counter value, so after two created controls
				// it is named CustomViewExtents_2.
				results.Add(CreateCustomViewExtentsObject("CustomViewExtents_" + nameIncrement++));
			}
			return results;
		}

		/// <summary>
		/// Sets ScaleOneToOne to true at every level of the type that declares it. Returns null
		/// when CustomViewExtents cannot be created.
		/// </summary>
		private CustomViewComponentBase CreateCustomViewExtentsObject(string name)
		{
			ObjectHandle CVEHandle = null;
			CustomViewComponentBase customViewExtents = null;
			try
			{
				CVEHandle = Activator.CreateInstance(typeof(CustomViewComponentBaseData).Assembly.FullName, "ValreVex.AutoPilot.CustomViews.UI.CustomViewExtents");
			}
			catch (Exception) { }
			if (CVEHandle != null)
			{
				customViewExtents = (CustomViewComponentBase)CVEHandle.Unwrap();
				customViewExtents.BeginInit();
				foreach (PropertyInfo dest in GetAllProperties(customViewExtents.GetType(), "ScaleOneToOne"))
				{
					object value = true;
					dest.SetValue(customViewExtents, value, null);
				}
				customViewExtents.EndInit();
				customViewExtents.Name = name;
			}
			return customViewExtents;
		}

		/// <summary>
		/// Decodes the components stored in the content object.
		/// </summary>
		/// <returns>
		/// The components are returned so they can be used however is necessary.  Certain controls
		/// are like components and must be stored in the container like a component.  The only way to
		/// really do this it to return the collection.
		/// </returns>
		public ICollection<IComponent> DecodeComponents()
		{
			// Decodes with WebPage controls included.
			return (DecodeComponents(true));
		}

		/// <summary>
		/// Decodes the components stored in the content object.
		/// </summary>
		/// <param name="addControls">Flag indicating if controls should be added</param>
		/// <returns>
		/// The components are returned so they can be used however is necessary.  Certain controls
		/// are like components and must be stored in the container like a component.  The only way to
		/// really do this it to return the collection.
		/// </returns>
		public ICollection<IComponent> DecodeComponents(bool addControls)
		{
			// The default result is a zero-length array, so callers cannot add to it.
			ICollection<IComponent> components = new IComponent[0];
			DateTime start = DateTime.Now;
			try
			{
				if (Code != null)
				{
					// Only the JSON list that EncodeComponents writes (it begins with "[") is
					// decoded; null or any other Code yields the empty array.
					if (Code.StartsWith("["))
					{
						components = DecodeComponentsFromDataObjects(addControls);
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure while decoding, including a type rejected by ViewDataBinder or an
				// unparsable address, surfaces as FileLoadException with the original exception
				// inside.
				throw new FileLoadException("Unable to decode component data", ex);
			}
			DateTime end = DateTime.Now;
			// Logs how long decoding took to the console, prefixed by this object's ToString text.
			Console.WriteLine(ToString() + ": " + (end - start));
			return components;
		}

		/// <summary>
		/// Returns an <see cref="IResourceReader" /> which can be used to access any resources,
		/// if there are any.
		/// </summary>
		public IResourceReader GetResourceReader()
		{
			// Returns null when there are no resources. Convert.FromBase64String skips white
			// space, so the 80-column line breaks ContentResourceWriter.Content adds decode
			// without change. Invalid base64 throws FormatException.
			if (Resources == null)
			{
				// No resources...
				return null;
			}
			byte[] resourceData = Convert.FromBase64String(Resources);
			if ((resourceData == null) || (resourceData.Length == 0))
			{
				// No resources...
				return null;
			}
			// The reader owns the memory stream, so disposing the reader releases it.
			return new ResourceReader(new MemoryStream(resourceData));
		}

		/// <summary>
		/// Loads this object from an XML element.
		/// </summary>
		/// <param name="parentElement">Parent element providing the values for this object.</param>
		public void LoadFromXml(XmlElement parentElement)
		{
			// A null parent also throws inside the try, so callers see it as a FileLoadException
			// wrapping ArgumentNullException.
			try
			{
				if (parentElement == null)
				{
					throw new ArgumentNullException("parentElement");
				}

				// Both values are cleared first, so a missing code element leaves both null.
				// Resources are read only when code is present, the same rule SaveToXml follows.
				Code = null;
				Resources = null;
				// The indexer returns the first child element with that name, or null when there
				// is none.
				XmlElement element = parentElement[CodeElementName];
				if (element != null)
				{
					Code = element.InnerText;
					XmlElement resourceElement = parentElement[ResourcesElementName];
					if (resourceElement != null)
					{
						Resources = resourceElement.InnerText;
					}
				}
			}
			catch (Exception ex)
			{
				throw new FileLoadException("Invalid XML content", ex);
			}
		}

		/// <summary>
		/// Saves this object to an XML element.
		/// </summary>
		/// <param name="parentElement">Element on which to save the contents of this object.</param>
		public void SaveToXml(XmlElement parentElement)
		{
			if (parentElement == null)
			{
				throw new ArgumentNullException("parentElement");
			}

			// Only the first existing child of each name is removed before the new ones are
			// written.
			XmlElement element = parentElement[CodeElementName];
			if (element != null)
			{
				parentElement.RemoveChild(element);
			}
			XmlElement resourceElement = parentElement[ResourcesElementName];
			if (resourceElement != null)
			{
				parentElement.RemoveChild(resourceElement);
			}
			// When Code is null, nothing is written and any Resources are dropped from the XML
			// even if they are set.
			if (Code != null)
			{
				element = parentElement.OwnerDocument.CreateElement(CodeElementName);
				// A CDATA section keeps the JSON or base64 text as written, and LoadFromXml gets
				// it back through InnerText.
				element.AppendChild(parentElement.OwnerDocument.CreateCDataSection(Code));
				// The element itself doesn't contain text.  However its child node does.
				parentElement.AppendChild(element);
				if (Resources != null)
				{
					resourceElement = parentElement.OwnerDocument.CreateElement(ResourcesElementName);
					resourceElement.AppendChild(parentElement.OwnerDocument.CreateCDataSection(Resources));
					// The element itself doesn't contain text.  However its child node does.
					parentElement.AppendChild(resourceElement);
				}
			}

			// Dirty is cleared whether or not anything was written.
			Dirty = false;
		}
	}
}
