namespace ValreVex.AutoPilot.Jet {
	using global::ValreVex.AutoPilot.Jet.ObjectSettings;
	using global::ValreVex.Core;
	using System;
	using System.IO;
    using System.Threading;
    using System.Xml;

    /// <summary>
    /// Provides service for <see cref="ActiveFlowchart"/> classes.
    /// </summary>
    public static class NativeCompiler {

		#region Constants

		/// <summary>
		/// Defines supported flowchart objects.
		/// </summary>
		private static ConstructorDictionary<IFlowchartObject, FlowchartObjectType> s_objectConstructors = new ConstructorDictionary<IFlowchartObject, FlowchartObjectType>();

		#endregion Constants

		#region Public Methods

		/// <summary>
		/// Saves an <see cref="ActiveFlowchart"/> class to disk.
		/// </summary>
		/// <param name="flowchart">The <see cref="ActiveFlowchart"/> class to save to disk.</param>
		/// <param name="editorData">The editor specific data to save.  (Typically an array of <see cref="FlowchartObjectData"/> structs.)</param>
		/// <param name="fileName">The full path of the file we are saving to.</param>
		/// <returns>An array whose first element is a 32-bit integer representing the total length of the file minus the first four header bytes.</returns>
		public static byte[] Save(IActiveFlowchart flowchart, byte[] editorData, string fileName) {

			// Every argument is checked before anything is written, so nothing is saved when one
			// is invalid.
			if (flowchart == null) {
				throw new ArgumentNullException("flowchart");
			}

			if (string.IsNullOrEmpty(fileName)) {
				throw new ArgumentException("fileName is null or empty.", "fileName");
			}

			if (editorData == null) {
				throw new ArgumentNullException("editorData");
			}

			using (var writer = new BufferedXmlWriter()) {
				writer.WriteStartElement("ActiveFlowchart");
				writer.WriteAttributeString("Version", "1.0");

                // The "o" round-trip format keeps the DateTime kind and full precision for Load to
                // parse.
                writer.WriteElementString("LastErrorTime", flowchart.LastErrorTime.ToString("o"));
				writer.WriteElementString("LastError", flowchart.LastError);
				writer.WriteElementString("ErrorRestartDelay",flowchart.ErrorRestartDelay.ToString());
				writer.WriteElementString("ErrorNotificationList",flowchart.ErrorNotificationList);

                writer.WriteStartElement("Schedule");
				// The schedule type is stored as its integer value, so renumbering ScheduleType
				// would change how existing files load.
				writer.WriteElementString("Type", ((int)flowchart.Schedule.Schedule).ToString());
				writer.WriteElementString("Interval", flowchart.Schedule.Interval.ToString());
				writer.WriteElementString("LastRun", flowchart.Schedule.LastRun.ToString("o"));
				writer.WriteEndElement();

                // Save flowchart items.
				writer.WriteStartElement("Items");

				// Items whose type has no registered FlowchartObjectType are silently left out of
				// the file.
				foreach (var item in flowchart.Items) {

					var type = item.GetType();

					// Get the "type" of the object
					if (s_objectConstructors.TypeDictionary.ContainsKey(type)) {
						// Takes the first key registered for the type; the attribute allows only
						// one per class.
						var value = s_objectConstructors.TypeDictionary[type][0];
                        writer.WriteStartElement("Item");
                        writer.WriteAttributeString("ID", item.UniqueId.ToString());
                        writer.WriteAttributeString("Type", ((int)value).ToString());

                        // If this item has any object-specific settings, write those out, too.
                        if (item.Settings != null) {
							using (var settingsData = new MemoryStream()) {
								using (var settingsWriter = new BinaryWriter(settingsData)) {
									// The settings are written as binary first, then embedded as
									// base64 text, so the binary layout must match what
									// CreateSettings reads.
									item.Settings.WriteSettings(settingsWriter);
									writer.WriteStartElement("Settings");
									writer.WriteAttributeString("Type", ((int)item.Settings.SettingsType).ToString());
									writer.WriteString(Convert.ToBase64String(settingsData.ToArray()));
									writer.WriteEndElement();
								}
							}
						}

                        // Items with GOTO
                        var goto1 = item as ISupportsPrimaryGoto;
						if (goto1 != null) {
							// A conditional is written here only if it also implements
							// ISupportsPrimaryGoto, since the alternate goto is nested inside this
							// check.
							writer.WriteElementString("PrimaryGoto", goto1.PrimaryGoto.ToString());
							var goto2 = item as ISupportsAlternateGoto;
							if (goto2 != null) {
								writer.WriteElementString("AlternateGoto", goto2.AlternateGoto.ToString());
							}
						}

						writer.WriteEndElement();

					}

				}

				writer.WriteEndElement();

				writer.WriteElementString("EditorData", Convert.ToBase64String(editorData));
                writer.WriteEndElement();
				// The return value is whatever the buffered writer produces; the documented length
				// header is its responsibility.
				return writer.Save(fileName);

            }

        }

		/// <summary>
		/// Loads an <see cref="ActiveFlowchart"/> class from disk.
		/// </summary>
		/// <param name="fileName">The full path of the file we are opening.</param>
		/// <returns>The <see cref="ActiveFlowchart"/>.</returns>
		public static ActiveFlowchart Load(string fileName) {
			byte[] editorData;
			return Load(fileName, out editorData);
        }

        /// <summary>
        /// Loads an <see cref="ActiveFlowchart"/> class from disk.
        /// </summary>
        /// <param name="fileName">The full path of the file to open.</param>
        /// <param name="editorData">The editor specific data from the flowchart.</param>
        /// <returns>The <see cref="ActiveFlowchart"/>.</returns>
        public static ActiveFlowchart Load (string fileName, out byte[] editorData) {

            // HACK: Rather than figure out which files the flowchart editor is using and lock them, just try for a few milliseconds then give up.  ANY file access by ANY application is enough to temporarily lock the file for us.            
            return Load(fileName, out editorData, FlowchartTargetSystem.JetNative);

        }

		/// <summary>
		/// Loads an <see cref="ActiveFlowchart"/> class from disk.
		/// </summary>
		/// <param name="fileName">The full path of the file to open.</param>
		/// <param name="editorData">The editor specific data from the flowchart.</param>
		/// <returns>The <see cref="ActiveFlowchart"/>.</returns>
		public static ActiveFlowchart Load (string fileName, out byte[] editorData, FlowchartTargetSystem target) {

            Exception rootException = new Exception();
            // Makes up to 100 attempts at 10 ms apart, about one second in total, so a file
            // briefly locked by another process can still be read.
            for (var count = 0; count < 100; count ++) {
				try {
                    return LoadTry(fileName, out editorData, target);
				} catch(Exception e) {
					rootException = e;
					Thread.Sleep(10);
                }
            }
            // Only the exception from the last attempt is kept as the inner exception.
            throw new IOException("Error loading " + fileName + ".", rootException);
        }

		private static ActiveFlowchart LoadTry(string fileName, out byte[] editorData, FlowchartTargetSystem target) {

			if (string.IsNullOrEmpty(fileName)) {
				throw new ArgumentException("fileName is null or empty.", "fileName");
			}

			if (!File.Exists(fileName)) {
				throw new FileNotFoundException("File not found.", fileName);
			}

			try {
				// Set up the document.
				ActiveFlowchart flowchart = new ActiveFlowchart(target);
				XmlDocument doc = new XmlDocument();
				doc.Load(fileName);

				flowchart.LastErrorTime = doc.DocumentElement.ReadValue("LastErrorTime", DateTime.MinValue);
				flowchart.LastError = doc.DocumentElement.ReadValue("LastError", "");
				// The -1 default matches the constructor, so files without this element behave
				// like new flowcharts.
				flowchart.ErrorRestartDelay = doc.DocumentElement.ReadValue("ErrorRestartDelay", -1);
				flowchart.ErrorNotificationList = doc.DocumentElement.ReadValue("ErrorNotificationList", "");

                var scheduleGroup = doc.DocumentElement.SelectSingleNode("Schedule");
				if (scheduleGroup != null)
				{
					// An absent schedule element leaves the schedule at its defaults; a missing
					// Type reads as 0.
					flowchart.Schedule.Schedule = (ScheduleType)scheduleGroup.ReadValue("Type", 0);
					flowchart.Schedule.Interval = scheduleGroup.ReadValue("Interval", 0);
					flowchart.Schedule.LastRun = scheduleGroup.ReadValue("LastRun", DateTime.MinValue);
                }

                var itemGroup = doc.DocumentElement.SelectSingleNode("Items");
				if (itemGroup != null) {

					// Enumerate items.
					foreach (XmlNode item in itemGroup.ChildNodes) {

						// A missing or malformed ID makes the Guid constructor throw, which fails
						// the whole attempt.
						var id = new Guid(item.ReadAttribute("ID"));
						int parsedValue;
						// An unparsable type becomes 0 and, unless 0 is registered, the item is
						// skipped instead of failing the load.
						var type = int.TryParse(item.ReadAttribute("Type"), out parsedValue) ? (FlowchartObjectType)parsedValue : 0;

						if (s_objectConstructors.ContainsKey(type)) {

							var flowchartObject = s_objectConstructors.CreateInstance(type);

                            var goto1 = flowchartObject as ISupportsPrimaryGoto;
							if (goto1 != null) {
								// Missing goto elements load as Guid.Empty and then show up as
								// dead ends during validation.
								goto1.PrimaryGoto = new Guid(item.ReadValue("PrimaryGoto", Guid.Empty.ToString()));
								var goto2 = flowchartObject as ISupportsAlternateGoto;
								if (goto2 != null) {
									goto2.AlternateGoto = new Guid(item.ReadValue("AlternateGoto", Guid.Empty.ToString()));
								}
							}

							// This node is optional since some items don't need any setup
							var settingsGroup = item.SelectSingleNode("Settings");
							// Without a Settings node the settings type is 0, and the settings
							// stream is empty.
							var settingsType = (FlowchartSettingsObjectType)(settingsGroup != null && int.TryParse(settingsGroup.ReadAttribute("Type"), out parsedValue) ? parsedValue : 0);

							using (var settingsStream = new MemoryStream(Convert.FromBase64String(item.ReadValue("Settings", "")))) {
								using (var settingsReader = new BinaryReader(settingsStream)) {
									// The saved id replaces the one generated in the constructor,
									// so goto references match.
									flowchartObject.UniqueId = id;
									flowchartObject.Settings = FlowchartObjectSettingsBase.CreateSettings(settingsType, settingsReader, flowchart);
								}
							}

							// A duplicate ID in the file makes Add throw, which fails this
							// attempt.
							flowchart.Items.Add(flowchartObject);

						}

					}

				}

				// A file without EditorData yields an empty array, not null.
				editorData = Convert.FromBase64String(doc.DocumentElement.ReadValue("EditorData", ""));
                    string name = doc.DocumentElement.ReadValue("Name", "");

                return flowchart;

                } catch (Exception e) {
				throw new IOException("Error loading " + fileName + ".", e);
			}
        }

        #endregion Public Methods

    }

}
