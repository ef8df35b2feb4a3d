using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ValreVex.Core.UI.Design;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// Horizontal bar meter with a measurement indicator at a nominal value a certain percentage from the minimum or the maximum value of the meter.
    /// </summary>
    [ToolboxBitmap(typeof(NominalBarMeter), "ToolboxIcons.NominalBarMeter.ico")]
    [ToolboxName("Nominal Bar")]
    public class NominalBarMeter : LinearMeterBase {
        #region Member Variables

        private float m_nominalValue;
		private float m_maximumValueOverage;
		private int m_pointerOffset;
        private bool m_autoPointerLength;

        #endregion

        /// <summary>
        /// Initializes a new <see cref="NominalBarMeter"/> instance.
        /// </summary>
        public NominalBarMeter() {
			// Each Reset call goes through the property setter, so the fields start at the same
			// defaults that the ShouldSerialize methods compare against.
			ResetPointerOffset();
			ResetAutoPointerLength();
			ResetNominalValue();
			ResetMaximumValueOverage();
		}

        #region LinearMeterBase Overrides

        /// <exclude />
        protected override Size DefaultSize => new Size(272, 48);

        /// <exclude />
        public override int GetDefaultPointerLength() {
			return 16;
		}

        /// <exclude />
        public override int GetDefaultPointerWidth() {
			return 3;
		}

        /// <exclude />
        public override Color GetDefaultPointerColor() {
			return Color.Cyan;
		}

        /// <exclude />
        public override Color GetDefaultSecondLowerLimitColor() {
			return Color.Red;
		}

        /// <exclude />
        public override Color GetDefaultFirstLowerLimitColor() {
			return Color.Yellow;
		}

        /// <exclude />
        public override Color GetDefaultNormalColor() {
			return Color.Green;
		}

        /// <exclude />
        public override Color GetDefaultFirstUpperLimitColor() {
			return Color.Yellow;
		}

        /// <exclude />
        public override Color GetDefaultSecondUpperLimitColor() {
			return Color.Red;
		}

        /// <exclude />
        public override CVBorderStyle GetDefaultBorderStyle() {
            return CVBorderStyle.None;
        }

        #endregion

        #region Properties

        #region Pointer Offset

        /// <summary>
        /// Gets or sets the offset in pixels of the nominal value pointer.
        /// </summary>
        [
            Category("Pointer"),
            Description("The offset in pixels of the nominal value pointer."),
            DisplayName("Pointer Offset"),
        ]
        public int PointerOffset {
			get => m_pointerOffset;

            set {
				m_pointerOffset = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets the default <see cref="PointerOffset"/> value.
		/// </summary>
		public virtual int GetDefaultPointerOffset() {
			return 0;
		}
				
		/// <summary>
		/// Resets the <see cref="PointerOffset"/> property to the default value.
		/// </summary>
		public virtual void ResetPointerOffset() {
			PointerOffset = GetDefaultPointerOffset();
		}

        /// <exclude />
        public virtual bool ShouldSerializePointerOffset() {
			// The designer persists a property only when its ShouldSerialize method returns true,
			// so a value equal to the default is not written.
			return (PointerOffset != GetDefaultPointerOffset());
		}
		
		#endregion

        #region Auto Pointer Length

        /// <summary>
        /// Gets or sets a value that automatically sizes the pointer in relation to the size of the control.
        /// </summary>
        [
            Category("Pointer"),
            Description("Automatically sizes the pointer in relation to the size of the control."),
            DisplayName("Auto Pointer Length"),
        ]
        public bool AutoPointerLength {
            get => m_autoPointerLength;

            set {
                m_autoPointerLength = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets a value that indicates the default <see cref="AutoPointerLength"/> value.
        /// </summary>
        public virtual bool GetDefaultAutoPointerLength() {
            return true;
        }

        /// <summary>
        /// Resets the <see cref="AutoPointerLength"/> property to the default value.
        /// </summary>
        public virtual void ResetAutoPointerLength() {
            AutoPointerLength = GetDefaultAutoPointerLength();
        }

        /// <exclude />
        public virtual bool ShouldSerializeAutoPointerLength() {
            return (AutoPointerLength != GetDefaultAutoPointerLength());
        }

        #endregion

        #region NominalValue

        /// <summary>
        /// Gets or sets the value that indicates the expected nominal value of the meter.
        /// </summary>
        /// <remarks>
        /// If <see cref="AutoSetProperties"/> is true, <see cref="NominalValue"/> is read-only.<br/>
        /// Use the <see cref="AutoPropertiesMode"/> property to control the mode of the <see cref="AutoSetProperties"/> property.
        /// </remarks>
        [
            Category("Meter"),
            Description("The expected normal value of the meter.  This is read-only if the Automatically Set Related Properties is true."),
            DisplayName("Nominal Value"),
            ReadOnly(false)
        ]
        public float NominalValue {
            get => m_nominalValue;

            set {
                m_nominalValue = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets a value that indicates the default <see cref="NominalValue"/> value.
        /// </summary>
        public virtual float GetDefaultNominalValue() {
            return 100.0f;
        }

        /// <summary>
        /// Resets the <see cref="NominalValue"/> property to the default value.
        /// </summary>
        public virtual void ResetNominalValue() {
            NominalValue = GetDefaultNominalValue();
        }

        /// <exclude />
        public virtual bool ShouldSerializeNominalValue() {
            return (NominalValue != GetDefaultNominalValue());
        }

        #endregion

        #region MaximumValueOverage

        /// <summary>
        /// Gets or sets the value that indicates the percentage of the overall range of the meter shown after the nominal value indicator.
        /// </summary>
        [
            Category("Meter"),
            Description("The percentage of the overall range of the meter shown after the nominal value indicator."),
            DisplayName("Maximum Value Overage"),
        ]
        public float MaximumValueOverage {
            get => m_maximumValueOverage;

            set {
                m_maximumValueOverage = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets a value that indicates the default <see cref="MaximumValueOverage"/> value.
        /// </summary>
        public virtual float GetDefaultMaximumValueOverage() {
            // This is a fraction, not a percentage. 0.25 extends the scale by a quarter of the
            // span from MinimumValue to NominalValue.
            return 0.25f;
        }

        /// <summary>
        /// Resets the <see cref="MaximumValueOverage"/> property to the default value.
        /// </summary>
        public virtual void ResetMaximumValueOverage() {
            MaximumValueOverage = GetDefaultMaximumValueOverage();
        }

        /// <exclude />
        public virtual bool ShouldSerializeMaximumValueOverage() {
            return (MaximumValueOverage != GetDefaultMaximumValueOverage());
        }

        #endregion

        #region MaximumValue

        /// <inheritdoc/>
        /// <remarks>
        /// If <see cref="AutoSetProperties"/> is true, <see cref="MaximumValue"/> is read-only.<br/>
        /// <see cref="MaximumValue"/> is calculated using the custom nominal <see cref="MaximumValue"/> logic used by the <see cref="NominalBarMeter"/>.<br/>
        /// The <see cref="MaximumValueOverage"/> property is also factored into the calculation.
        /// </remarks>
        [
            Category("Meter"),
            ReadOnly(true),
            Description("(Read only) The maximum value of the meter is calculated using the NominalValue and the MaximumValueOverage."),
            DisplayName("Maximum Value")
        ]
        public override float MaximumValue {
            get {
                // With MinimumValue 0, NominalValue 100 and MaximumValueOverage 0.25, the span is
                // 100 and the maximum is 100 + 25 = 125. A NominalValue below MinimumValue gives a
                // negative span, which puts the maximum below the nominal value.
                float overageRange = NominalValue - MinimumValue;
                return NominalValue + (overageRange * MaximumValueOverage);
            }
            // Assignments are ignored, so MaximumValue always follows NominalValue, MinimumValue
            // and MaximumValueOverage.
            set {}
        }

        #endregion

        #endregion

        #region Protected Override Functions

        /// <exclude />
        protected override void DrawMeter(Graphics g) {
			Bar = GetBar(0);

			if(ShowLabels) {
				DrawLabels(g);
			}
		}

        /// <exclude />
        protected override void DrawPointer(Graphics g) {
			Color color;

			// Outer limits are tested before inner ones, and lower before upper. A value past both
			// a second and a first limit therefore takes the second limit's colour.
			if(Value < SecondLowerLimit) {
				color = SecondLowerLimitColor;
			} else if(Value < FirstLowerLimit) {
				color = FirstLowerLimitColor;
			} else if(Value > SecondUpperLimit) {
				color = SecondUpperLimitColor;
			} else if(Value > FirstUpperLimit) {
				color = FirstUpperLimitColor;
			} else {
				color = NormalColor;
			}

			// TruncateValue takes its argument by reference, so a copy is passed to leave Value
			// itself unchanged.
			var value2 = Value;
			TruncateValue(ref value2);
			// The coloured bar always starts at MinimumValue and runs to the current value.
			DrawColorBar(MinimumValue, value2, color, g);
						
			if(ShowTicks) {
				DrawTicks(g);
			}

			if(ShowBaseline) {
				DrawBaseline(g);
			}

			// Drawn last so the nominal marker stays on top of the bar, ticks and baseline.
			DrawNominalPointer(g);
		}

		#endregion

		#region Protected Functions

		/// <summary>
		/// Draws the meter pointer line for the nominal value.
		/// </summary>
		/// <param name="g">The <see cref="Graphics"/> that will be used for drawing the meter.</param>
		protected void DrawNominalPointer(Graphics g) {
			// When NominalValue equals MinimumValue the overage span is zero and MaximumValue
			// equals MinimumValue too, so there is no scale to place the marker on.
			if(NominalValue == MinimumValue) {
				return;
			}

			var nominalValue = NominalValue;
			var x1 = 0;
			var x2 = 0;
            var y1 = 0;
            var y2 = 0;

            SetLineCoordinates(ref x1, ref x2, ref y1, ref y2, nominalValue, PointerLength, PointerOffset, LabelPosition, g);

            // Auto length replaces the cross-axis coordinates with the full control height or
            // width, so PointerLength and PointerOffset no longer affect that axis.
            if (AutoPointerLength) {
                if (Orientation == Orientation.Horizontal) {
                    y1 = 0;
                    y2 = Height;
                } else {
                    x1 = 0;
                    x2 = Width;
                }
            }

            using(var pen = new Pen(AdjustColor(PointerColor), PointerWidth)) {
				try {
					g.DrawLine(pen, x1, y1, x2, y2);
				} catch {}
			}
		}

		#endregion

		#region SetAutomaticProperties

        /// <inheritdoc/>
        protected override void SetAutomaticProperties(bool b) {
            // The base call runs first so the inherited automatic properties are set before the
            // nominal value.
            base.SetAutomaticProperties(b);

            if (ChannelAdaptor != null) {
                // The nominal value becomes the midpoint of the channel's Value1L and Value1U; for
                // 10 and 30 that is 10 + 20 / 2 = 20.
                SetAutomaticProperty(nameof(NominalValue), ChannelAdaptor.Value1L + ((ChannelAdaptor.Value1U - ChannelAdaptor.Value1L) / 2.0f), AutomaticallySetRelatedProperties);
            } else {
                SetAutomaticProperty(nameof(NominalValue), null, AutomaticallySetRelatedProperties);
            }
        }

        #endregion
    }
}
