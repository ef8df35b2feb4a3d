/*
 * Builds a fixed-size composite power monitor from child controls: a forward power meter on the
 * left, and on the right a column of readouts for reflected power, VSWR, return loss, rho and
 * efficiency. Each designer-visible property stores its value in a field and passes it to the
 * matching child once that child exists. Each of these properties has a virtual default that its
 * Reset and ShouldSerialize methods share. Readings come either from setting ForwardPower and
 * ReflectedPower directly or from two channel adaptors whose events call SetValues, which assigns
 * those properties. Each assignment runs UpdateValues, which converts both readings to watts and
 * recomputes the derived meters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using ValreVex.Core.UI.Design;

namespace ValreVex.AutoPilot.CustomViews.UI
{
	[HidePropertyAttribute("AntiAliased")]
	[HidePropertyAttribute("BorderStyle")]
	[HidePropertyAttribute("Font")]
	[HidePropertyAttribute("Size")]
	[ToolboxBitmap(typeof(CompositePowerMonitor), "ToolboxIcons.CompositePowerMonitor.ico")]
	[ToolboxName("Bird Power Monitor")]
	[CategorizedToolboxItem("Specialized", CategorizedToolboxItemAttribute.AllowedProduct.HyperPilot)]
	public class CompositePowerMonitor : CustomViewComponentBase, INonParentControl
	{
		/// <summary>
		/// Child controls, all created in the constructor after the Reset calls. Until then they
		/// are null, which is why each property setter checks for null and, while a child is
		/// missing, only stores its field.
		/// </summary>
		private StandardRectangle m_rectangle;
		private PowerMeter m_forwardPower;
		private TextMeter2 m_reflectedPower;
		private VswrMeter m_vswr;
		private TextMeterDualInputs m_returnLoss;
		private TextMeterDualInputs m_rho;
		private TextMeterDualInputs m_efficiency;
		private Label m_reflectedPowerLabel;
		private Label m_vswrLabel;
		private Label m_returnLossLabel;
		private Label m_rhoLabel;
		private Label m_efficiencyLabel;
		private Picture m_birdLogo;

        private float m_maxForwardPower;
        [DisplayName("Maximum Forward Power")]
        [Description("Maximum value shown on the forward power meter.")]
        [Category("Meters")]
        public float MaximumForwardPower
        {
            get
            {
                return m_maxForwardPower;
            }
            set
            {
                m_maxForwardPower = value;
                // During construction the Reset calls run before m_forwardPower is created, so
                // this branch is skipped and the constructor copies the stored value across
                // afterwards.
                if (m_forwardPower != null)
                {
                    m_forwardPower.MaximumValue = value;
                }
            }
        }

        /// <summary>
        /// This virtual default is shared by ResetMaximumForwardPower and
        /// ShouldSerializeMaximumForwardPower, so an override changes both what Reset restores and
        /// what the designer treats as unchanged. The constructor reaches it through Reset, so an
        /// override runs before any subclass constructor body.
        /// </summary>
        public virtual float GetDefaultMaximumForwardPower()
        {
            return 10000f;
        }

        public void ResetMaximumForwardPower()
        {
            this.MaximumForwardPower = this.GetDefaultMaximumForwardPower();
        }

        /// <summary>
        /// Follows the designer's ShouldSerialize naming pattern: only a value that differs from
        /// the default is written out, for example 12000 against 10000. The test is exact float
        /// equality.
        /// </summary>
        public bool ShouldSerializeMaximumForwardPower()
        {
            return this.MaximumForwardPower != this.GetDefaultMaximumForwardPower();
        }

        private float m_minForwardPower;
        [DisplayName("Minimum Forward Power")]
        [Description("Minimum value shown on the forward power meter.")]
        [Category("Meters")]
        public float MinimumForwardPower
        {
            get
            {
                return m_minForwardPower;
            }
            set
            {
                m_minForwardPower = value;
                if (m_forwardPower != null)
                {
                    m_forwardPower.MinimumValue = value;
                }
            }
        }

        /// <summary>
        /// With the default maximum, the forward meter's scale runs from 0 to 10000.
        /// </summary>
        public virtual float GetDefaultMinimumForwardPower()
        {
            return 0f;
        }

        public void ResetMinimumForwardPower()
        {
            this.MinimumForwardPower = this.GetDefaultMinimumForwardPower();
        }

        public bool ShouldSerializeMinimumForwardPower()
        {
            return this.MinimumForwardPower != this.GetDefaultMinimumForwardPower();
        }

		
		/// <summary>
		/// One unit setting covers both power inputs. It sets the forward meter's input units, the
		/// VSWR meter's units, and the reflected readout's label and decimal places, and
		/// UpdateValues uses it to convert both readings to watts.
		/// </summary>
		private PowerInputUnits m_powerUnits;
		[DisplayName("Power Units")]
		[Category("Meters")]
		[Description("Units used for forward and reflected power input channels.")]
		public PowerInputUnits PowerUnits
		{
			get
			{
				return m_powerUnits;
			}
			set
			{
				// Changing units neither rescales the stored ForwardPower and ReflectedPower
				// readings nor calls UpdateValues, so the derived meters show new figures only
				// when the next reading is set.
				m_powerUnits = value;
				if (m_forwardPower != null)
				{
					m_forwardPower.InputUnits = value;
				}
				if (m_reflectedPower != null)
				{
					// The readout's unit label is the enum member's name, for example kW. Its
					// decimal places come from GetDecimalPlaces, which gives 3 for kW.
					m_reflectedPower.UnitsLabel = value.ToString();
					m_reflectedPower.DecimalPlaces = GetDecimalPlaces(value);
				}
				if (m_vswr != null)
				{
					m_vswr.PowerUnits = value;
				}
			}
		}
        /// <summary>
        /// Watts are the default, so a designer-saved form records PowerUnits only when it is
        /// something other than W.
        /// </summary>
        public virtual PowerInputUnits GetDefaultPowerUnits()
        {
            return PowerInputUnits.W;
        }

        public void ResetPowerUnits()
        {
            this.PowerUnits = this.GetDefaultPowerUnits();
        }

        public bool ShouldSerializePowerUnits()
        {
            return this.PowerUnits != this.GetDefaultPowerUnits();
        }

		/// <summary>
		/// Passed to the VSWR meter as its first upper limit. By the property descriptions, the
		/// defaults put a VSWR above 2 in the warning band and one above 2.2 in the critical band.
		/// </summary>
		private float m_warningVswr;
		[DisplayName("Warning VSWR")]
		[Description("Warning level for VSWR (will turn VSWR indicator yellow).")]
		[Category("Meters")]
		public float WarningVswr
		{
			get
			{
				return m_warningVswr;
			}
			set
			{
				m_warningVswr = value;
				if (m_vswr != null)
				{
					m_vswr.FirstUpperLimit = value;
				}
			}
		}
        public virtual float GetDefaultWarningVswr()
        {
            return 2f;
        }

        public void ResetWarningVswr()
        {
            this.WarningVswr = this.GetDefaultWarningVswr();
        }

        public bool ShouldSerializeWarningVswr()
        {
            return this.WarningVswr != this.GetDefaultWarningVswr();
        }

		private float m_criticalVswr;
		[DisplayName("Critical VSWR")]
		[Description("Critical level for VSWR (will turn VSWR indicator red).")]
		[Category("Meters")]
		public float CriticalVswr
		{
			get
			{
				return m_criticalVswr;
			}
			set
			{
				m_criticalVswr = value;
				if (m_vswr != null)
				{
					m_vswr.SecondUpperLimit = value;
				}
			}
		}
        /// <summary>
        /// The critical default of 2.2 sits just above the warning default of 2. The setters do not
        /// compare CriticalVswr with WarningVswr.
        /// </summary>
        public virtual float GetDefaultCriticalVswr()
        {
            return 2.2f;
        }

        public void ResetCriticalVswr()
        {
            this.CriticalVswr = this.GetDefaultCriticalVswr();
        }

        public bool ShouldSerializeCriticalVswr()
        {
            return this.CriticalVswr != this.GetDefaultCriticalVswr();
        }

		/// <summary>
		/// This fixed size matches the child layout: the rectangle spans 456 by 136, and the last
		/// readout row ends at y 128 (104 + 24). OnResize snaps the control back to this size.
		/// </summary>
		protected override Size DefaultSize
		{
			get
			{
				return new Size(456, 136);
			}
		}

		/// <summary>
		/// The default is a freshly constructed CVBorderStyle, the same kind the constructor gives
		/// the logo picture.
		/// </summary>
		public override CVBorderStyle GetDefaultBorderStyle()
		{
			return new CVBorderStyle();
		}

		/// <summary>
		/// Once the rectangle child exists it holds the background colour. The getter reads from it
		/// and falls back to base only before the constructor has created it.
		/// </summary>
		public override Color BackColor
		{
			get
			{
				if (m_rectangle == null)
				{
					return base.BackColor;
				}
				return m_rectangle.BackColor;
			}
			set
			{
				base.BackColor = value;
				if (m_rectangle != null)
				{
					m_rectangle.BackColor = value;
				}
				// The null check on m_reflectedPowerLabel stands for all five labels, which the
				// constructor creates one after another. Once it passes, each label gets the
				// colour.
				if (m_reflectedPowerLabel != null)
				{
					m_reflectedPowerLabel.BackColor = value;
					m_vswrLabel.BackColor = value; 
					m_returnLossLabel.BackColor = value;
					m_rhoLabel.BackColor = value;
					m_efficiencyLabel.BackColor = value;
				}
			}
		}

		/// <summary>
		/// Once the reflected power label exists, the foreground colour is read from it. Only the
		/// five labels receive a new foreground colour; the meters do not.
		/// </summary>
		public override Color ForeColor
		{
			get
			{
				if (m_reflectedPowerLabel == null)
				{
					return base.ForeColor;
				}
				return m_reflectedPowerLabel.ForeColor;
			}
			set
			{
				base.ForeColor = value;
				if (m_reflectedPowerLabel != null)
				{
					m_reflectedPowerLabel.ForeColor = value;
					m_vswrLabel.ForeColor = value;
					m_returnLossLabel.ForeColor = value;
					m_rhoLabel.ForeColor = value;
					m_efficiencyLabel.ForeColor = value;
				}
			}
		}

		/// <summary>
		/// Live forward reading in PowerUnits. Each set recomputes every derived meter through
		/// UpdateValues.
		/// </summary>
		private float m_forwardPowerValue;
		[DisplayName("Forward Power")]
		[Description("Forward power reading.")]
		[Category("Meters")]
		public float ForwardPower
		{
			get
			{
				return m_forwardPowerValue;
			}
			set
			{
				m_forwardPowerValue = value;
				UpdateValues();
			}
		}
		/// <summary>
		/// Returning false keeps live readings out of designer-generated code, so a saved form
		/// never stores a measurement.
		/// </summary>
		public bool ShouldSerializeForwardPower()
		{
			return false;
		}

		private float m_reflectedPowerValue;
		[DisplayName("Reflected Power")]
		[Description("Reflected power reading.")]
		[Category("Meters")]
		public float ReflectedPower
		{
			get
			{
				return m_reflectedPowerValue;
			}
			set
			{
				m_reflectedPowerValue = value;
				UpdateValues();
			}
		}
		public bool ShouldSerializeReflectedPower()
		{
			return false;
		}

		/// <summary>
		/// Only the forward meter receives this flag. The reflected readout and the VSWR meter are
		/// not given it.
		/// </summary>
		private bool m_showDb;
		[Category("Appearance")]
		[Description("When true, shows dBm as well as W/kW.")]
		[DisplayName("Show dBm")]
		public bool ShowDb
		{
			get
			{
				return m_showDb;
			}
			set
			{
				m_showDb = value;
				if (m_forwardPower != null)
				{
					m_forwardPower.ShowDb = value;
				}
			}
		}
        /// <summary>
        /// The default is true, so a designer-saved form records ShowDb only when it is turned off.
        /// </summary>
        public virtual bool GetDefaultShowDb()
        {
            return true;
        }

        public void ResetShowDb()
        {
            this.ShowDb = this.GetDefaultShowDb();
        }

        public bool ShouldSerializeShowDb()
        {
            return this.ShowDb != this.GetDefaultShowDb();
        }

		/// <summary>
		/// Lower limits of the forward meter. By the descriptions the first is the warning level
		/// and the second the critical one, so the critical default (1000) lies below the warning
		/// default (2000).
		/// </summary>
		private float m_firstLowerLimit;
		[Category("Forward Power Limits")]
		[Description("The first (warning) lower limit value.")]
		[DisplayName("First Lower Limit")]
		public virtual float FirstLowerLimit
		{
			get
			{
				return m_firstLowerLimit;
			}
			set
			{
				m_firstLowerLimit = value;
				if (m_forwardPower != null)
				{
					m_forwardPower.FirstLowerLimit = value;
				}
			}
		}
        public virtual float GetDefaultFirstLowerLimit()
        {
            return 2000f;
        }

        /// <summary>
        /// Unlike the range and VSWR properties, the limit properties also have virtual Reset and
        /// ShouldSerialize methods, so a subclass can replace their whole designer behaviour.
        /// </summary>
        public virtual void ResetFirstLowerLimit()
        {
            this.FirstLowerLimit = this.GetDefaultFirstLowerLimit();
        }

        public virtual bool ShouldSerializeFirstLowerLimit()
        {
            return this.FirstLowerLimit != this.GetDefaultFirstLowerLimit();
        }


		private float m_secondLowerLimit;
		[Category("Forward Power Limits")]
		[Description("The second (critical) lower limit value.")]
		[DisplayName("Second Lower Limit")]
		public virtual float SecondLowerLimit
		{
			get
			{
				return m_secondLowerLimit;
			}
			set
			{
				m_secondLowerLimit = value;
				if (m_forwardPower != null)
				{
					m_forwardPower.SecondLowerLimit = value;
				}
			}
		}

        public virtual float GetDefaultSecondLowerLimit()
        {
            return 1000f;
        }

        public virtual void ResetSecondLowerLimit()
        {
            this.SecondLowerLimit = this.GetDefaultSecondLowerLimit();
        }

        public virtual bool ShouldSerializeSecondLowerLimit()
        {
            return this.SecondLowerLimit != this.GetDefaultSecondLowerLimit();
        }

		/// <summary>
		/// The upper limits mirror the lower ones: warning at 8000 and critical at 9000 by default,
		/// both below the 10000 default maximum. A reading of 8500 W lies between the two.
		/// </summary>
		private float m_firstUpperLimit;
		[Category("Forward Power Limits")]
		[Description("The first (warning) upper limit value.")]
		[DisplayName("First Upper Limit")]
		public virtual float FirstUpperLimit
		{
			get
			{
				return m_firstUpperLimit;
			}
			set
			{
				m_firstUpperLimit = value;
				if (m_forwardPower != null)
				{
					m_forwardPower.FirstUpperLimit = value;
				}
			}
		}
        public virtual float GetDefaultFirstUpperLimit()
        {
            return 8000f;
        }

        public virtual void ResetFirstUpperLimit()
        {
            this.FirstUpperLimit = this.GetDefaultFirstUpperLimit();
        }

        public virtual bool ShouldSerializeFirstUpperLimit()
        {
            return this.FirstUpperLimit != this.GetDefaultFirstUpperLimit();
        }

		private float m_secondUpperLimit;
		[Category("Forward Power Limits")]
		[Description("The second (critical) upper limit value.")]
		[DisplayName("Second Upper Limit")]
		public virtual float SecondUpperLimit
		{
			get
			{
				return m_secondUpperLimit;
			}
			set
			{
				m_secondUpperLimit = value;
				if (m_forwardPower != null)
				{
					m_forwardPower.SecondUpperLimit = value;
				}
			}
		}

        public virtual float GetDefaultSecondUpperLimit()
        {
            return 9000f;
        }

        public virtual void ResetSecondUpperLimit()
        {
            this.SecondUpperLimit = this.GetDefaultSecondUpperLimit();
        }

        public virtual bool ShouldSerializeSecondUpperLimit()
        {
            return this.SecondUpperLimit != this.GetDefaultSecondUpperLimit();
        }

        /// <summary>
        /// Each of the four limit colours and NormalColor is passed to the forward meter. All five
        /// default to the same Color.Gray.
        /// </summary>
        private Color m_secondLowerLimitColor;
        [Category("Forward Power Limits")]
        [Description("The color used to represent the second lower limit.")]
        [DisplayName("Second Lower Limit Color")]
        public virtual Color SecondLowerLimitColor
        {
            get
            {
                return m_secondLowerLimitColor;
            }
            set
            {
                m_secondLowerLimitColor = value;
                if (m_forwardPower != null)
                {
                    m_forwardPower.SecondLowerLimitColor = value;
                }
            }
        }

        public virtual Color GetDefaultSecondLowerLimitColor()
        {
            return Color.Gray;
        }

        public virtual void ResetSecondLowerLimitColor()
        {
            this.SecondLowerLimitColor = this.GetDefaultSecondLowerLimitColor();
        }

        public virtual bool ShouldSerializeSecondLowerLimitColor()
        {
            // Color equality also compares whether a colour is a named one. A Gray set by name
            // matches the default, while a colour built from the same ARGB value does not, so the
            // latter would be serialized.
            return this.SecondLowerLimitColor != this.GetDefaultSecondLowerLimitColor();
        }

        private Color m_firstLowerLimitColor;
        [Category("Forward Power Limits")]
        [Description("The color used to represent the first lower limit.")]
        [DisplayName("First Lower Limit Color")]
        public virtual Color FirstLowerLimitColor
        {
            get
            {
                return m_firstLowerLimitColor;
            }
            set
            {
                m_firstLowerLimitColor = value;
                if (m_forwardPower != null)
                {
                    m_forwardPower.FirstLowerLimitColor = value;
                }
            }
        }

        public virtual Color GetDefaultFirstLowerLimitColor()
        {
            return Color.Gray;
        }

        public virtual void ResetFirstLowerLimitColor()
        {
            this.FirstLowerLimitColor = this.GetDefaultFirstLowerLimitColor();
        }

        public virtual bool ShouldSerializeFirstLowerLimitColor()
        {
            return this.FirstLowerLimitColor != this.GetDefaultFirstLowerLimitColor();
        }

        private Color m_firstUpperLimitColor;
        [Category("Forward Power Limits")]
        [Description("The color used to represent the first upper limit.")]
        [DisplayName("First Upper Limit Color")]
        public virtual Color FirstUpperLimitColor
        {
            get
            {
                return m_firstUpperLimitColor;
            }
            set
            {
                m_firstUpperLimitColor = value;
                if (m_forwardPower != null)
                {
                    m_forwardPower.FirstUpperLimitColor = value;
                }
            }
        }

        public virtual Color GetDefaultFirstUpperLimitColor()
        {
            return Color.Gray;
        }

        public virtual void ResetFirstUpperLimitColor()
        {
            this.FirstUpperLimitColor = this.GetDefaultFirstUpperLimitColor();
        }

        public virtual bool ShouldSerializeFirstUpperLimitColor()
        {
            return this.FirstUpperLimitColor != this.GetDefaultFirstUpperLimitColor();
        }

        private Color m_secondUpperLimitColor;
        [Category("Forward Power Limits")]
        [Description("The color used to represent the second upper limit.")]
        [DisplayName("Second Upper Limit Color")]
        public virtual Color SecondUpperLimitColor
        {
            get
            {
                return m_secondUpperLimitColor;
            }
            set
            {
                m_secondUpperLimitColor = value;
                if (m_forwardPower != null)
                {
                    m_forwardPower.SecondUpperLimitColor = value;
                }
            }
        }

        public virtual Color GetDefaultSecondUpperLimitColor()
        {
            return Color.Gray;
        }

        public virtual void ResetSecondUpperLimitColor()
        {
            this.SecondUpperLimitColor = this.GetDefaultSecondUpperLimitColor();
        }

        public virtual bool ShouldSerializeSecondUpperLimitColor()
        {
            return this.SecondUpperLimitColor != this.GetDefaultSecondUpperLimitColor();
        }

        private Color m_normalColor;
        [Category("Forward Power Limits")]
        [Description("The color used to represent a normal value (not exceeding a limit).")]
        [DisplayName("Normal Color")]
        public virtual Color NormalColor
        {
            get
            {
                return m_normalColor;
            }
            set
            {
                m_normalColor = value;
                if (m_forwardPower != null)
                {
                    m_forwardPower.NormalColor = value;
                }
            }
        }

        public virtual Color GetDefaultNormalColor()
        {
            return Color.Gray;
        }

        public virtual void ResetNormalColor()
        {
            this.NormalColor = this.GetDefaultNormalColor();
        }

        public virtual bool ShouldSerializeNormalColor()
        {
            return this.NormalColor != this.GetDefaultNormalColor();
        }

        /// <summary>
        /// Hidden from the property grid. Both accessors just delegate to base.
        /// </summary>
        [Browsable(false)]
        public override float MyScale
        {
            get
            {
                return base.MyScale;
            }
            set
            {
                base.MyScale = value;
            }
        }


        /// <summary>
        /// The order matters. Every Reset call runs first while the children are still null, so the
        /// setters only fill fields. The children are then built, and each is handed those field
        /// values explicitly.
        /// </summary>
        public CompositePowerMonitor()
		{

			this.ResetMaximumForwardPower();
			this.ResetMinimumForwardPower();
			this.ResetPowerUnits();
			this.ResetWarningVswr();
			this.ResetCriticalVswr();
			this.ResetShowDb();
			this.ResetFirstUpperLimit();
			this.ResetSecondUpperLimit();
			this.ResetFirstLowerLimit();
			this.ResetSecondLowerLimit();
			this.ResetNormalColor();
			this.ResetFirstUpperLimitColor();
			this.ResetSecondUpperLimitColor();
			this.ResetFirstLowerLimitColor();
			this.ResetSecondLowerLimitColor();
			// The forward meter fills a 272 by 120 area on the left, with an 8 pixel margin. It is
			// given the range, units, dBm flag, all four limits and all five colours.
			m_forwardPower = new PowerMeter();
			Controls.Add(m_forwardPower);
			m_forwardPower.SetBounds(8, 8, 272, 120);
			m_forwardPower.MeterLabel = "Forward Power";
			m_forwardPower.MaximumValue = this.MaximumForwardPower;
			m_forwardPower.MinimumValue = this.MinimumForwardPower;
			m_forwardPower.InputUnits = this.PowerUnits;
			m_forwardPower.IndicateState = false;
			m_forwardPower.ShowDb = this.ShowDb;
			m_forwardPower.FirstLowerLimit = this.FirstLowerLimit;
			m_forwardPower.SecondLowerLimit = this.SecondLowerLimit;
			m_forwardPower.FirstUpperLimit = this.FirstUpperLimit;
			m_forwardPower.SecondUpperLimit = this.SecondUpperLimit;
			m_forwardPower.FirstLowerLimitColor = this.FirstLowerLimitColor;
			m_forwardPower.SecondLowerLimitColor = this.SecondLowerLimitColor;
			m_forwardPower.FirstUpperLimitColor = this.FirstUpperLimitColor;
			m_forwardPower.SecondUpperLimitColor = this.SecondUpperLimitColor;
			m_forwardPower.NormalColor = this.NormalColor;
			// Right-hand column: readouts sit at x 384, 64 pixels wide, in rows 24 pixels apart,
			// so the five rows start at y 8, 32, 56, 80 and 104.
			m_reflectedPower = new TextMeter2();
			Controls.Add(m_reflectedPower);
			m_reflectedPower.SetBounds(384, 8, 64, 24);
			m_reflectedPower.DecimalPlaces = GetDecimalPlaces(this.PowerUnits);
			m_reflectedPower.UnitsLabel = this.PowerUnits.ToString();
			m_reflectedPower.IndicateState = false;
			// The VSWR meter gets the shared units and both VSWR thresholds; the adaptor setters
			// later give it both channels.
			m_vswr = new VswrMeter();
			Controls.Add(m_vswr);
			m_vswr.SetBounds(384, 32, 64, 24);
			m_vswr.PowerUnits = this.PowerUnits;
			m_vswr.FirstUpperLimit = this.WarningVswr;
			m_vswr.SecondUpperLimit = this.CriticalVswr;
			m_vswr.IndicateState = false;
			m_returnLoss = new TextMeterDualInputs();
			Controls.Add(m_returnLoss);
			m_returnLoss.SetBounds(384, 56, 64, 24);
			// Return loss, rho and efficiency take two inputs each and show two decimals. Return
			// loss is labelled dB, efficiency is labelled %, and rho has no unit label.
			m_returnLoss.DecimalPlaces = 2;
			m_returnLoss.UnitsLabel="dB";
			m_returnLoss.IndicateState = false;
			m_rho = new TextMeterDualInputs();
			Controls.Add(m_rho);
			m_rho.SetBounds(384, 80, 64, 24);
			m_rho.DecimalPlaces = 2;
			m_rho.IndicateState = false;
			m_efficiency = new TextMeterDualInputs();
			Controls.Add(m_efficiency);
			m_efficiency.SetBounds(384, 104, 64, 24);
			m_efficiency.DecimalPlaces = 2;
			m_efficiency.UnitsLabel = "%";
			m_efficiency.IndicateState = false;
			// Captions occupy x 288 to 384, to the left of the readouts on the same rows. They
			// copy base's colours directly, since the overridden getters would return values from
			// the label and rectangle children once those exist.
			m_reflectedPowerLabel = new Label();
			Controls.Add(m_reflectedPowerLabel);
			m_reflectedPowerLabel.SetBounds(288, 8, 96, 24);
			m_reflectedPowerLabel.Caption="Reflected Power:";
			m_reflectedPowerLabel.ForeColor = base.ForeColor;
			m_reflectedPowerLabel.BackColor = base.BackColor;
			m_vswrLabel = new Label();
			Controls.Add(m_vswrLabel);
			m_vswrLabel.SetBounds(288, 32, 96, 24);
			m_vswrLabel.Caption = "VSWR:";
			m_vswrLabel.ForeColor = base.ForeColor;
			m_vswrLabel.BackColor = base.BackColor;
			// This setting sits among the label code but applies to the VSWR meter.
			m_vswr.BackColorUsesLimit = true;
			m_returnLossLabel = new Label();
			Controls.Add(m_returnLossLabel);
			m_returnLossLabel.SetBounds(288, 56, 96, 24);
			m_returnLossLabel.Caption="Return Loss:";
			m_returnLossLabel.ForeColor = base.ForeColor;
			m_returnLossLabel.BackColor = base.BackColor;
			m_rhoLabel = new Label();
			Controls.Add(m_rhoLabel);
			m_rhoLabel.SetBounds(288, 80, 96, 24);
			m_rhoLabel.Caption = "Rho:";
			m_rhoLabel.ForeColor = base.ForeColor;
			m_rhoLabel.BackColor = base.BackColor;
			m_efficiencyLabel = new Label();
			Controls.Add(m_efficiencyLabel);
			m_efficiencyLabel.SetBounds(288, 104, 96, 24);
			m_efficiencyLabel.Caption="Efficiency:";
			m_efficiencyLabel.ForeColor = base.ForeColor;
			m_efficiencyLabel.BackColor = base.BackColor;
			// The rectangle covers the whole control and is sent behind every other child. It is
			// the background whose colour the BackColor override reads and writes.
			m_rectangle = new StandardRectangle();
			Controls.Add(m_rectangle);
			m_rectangle.SetBounds(0, 0, 456, 136);
			m_rectangle.BackColor = base.BackColor;
			m_rectangle.SendToBack();

            // GetManifestResourceStream(Type, name) prefixes the name with the given type's
            // namespace. Because this.GetType() is the runtime type, a subclass in another
            // namespace looks the bitmap up under its own namespace. If the resource is missing,
            // the stream is null and Image.FromStream throws, so construction fails.
            Image birdImage = System.Drawing.Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream(this.GetType(), "OEMLogos.Bird.bmp"));
			m_birdLogo = new Picture();
			Controls.Add(m_birdLogo);
			m_birdLogo.Image = birdImage;
			// The logo keeps its bitmap's own size at (10, 10). It is brought to the front, above
			// the forward meter that shares that corner.
			m_birdLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			m_birdLogo.BorderStyle = new CVBorderStyle();
            m_birdLogo.SetBounds(10, 10, birdImage.Width, birdImage.Height);
			m_birdLogo.BringToFront();

			// This runs after all children are added, so each control in Controls, including the
			// logo and the background rectangle, sends its clicks to child_Click.
			foreach (Control itemControl in Controls)
			{
				itemControl.Click += new EventHandler(child_Click);
			}
		}

        /// <summary>
        /// This override and the ones after it, OnPaint included, call ScaleEmbeddedControls before
        /// the base handler, so each child has the current design mode before the event is
        /// processed.
        /// </summary>
        protected override void OnLocationChanged(EventArgs e)
        {
            ScaleEmbeddedControls();
            base.OnLocationChanged(e);
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            ScaleEmbeddedControls();
            base.OnValidating(e);
        }

        private void CompositePowerMonitor_Invalidated(object sender, InvalidateEventArgs e)
        {
            ScaleEmbeddedControls();
        }

        protected override void OnValidated(EventArgs e)
        {
            ScaleEmbeddedControls();
            base.OnValidated(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            ScaleEmbeddedControls();
            base.OnSizeChanged(e);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            ScaleEmbeddedControls();
            base.OnHandleCreated(e);
        }

        protected override void OnCreateControl()
        {
            ScaleEmbeddedControls();
            base.OnCreateControl();
        }

        protected override void OnBeginInit()
        {
            ScaleEmbeddedControls();
            base.OnBeginInit();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            ScaleEmbeddedControls();
            base.OnPaint(e);
        }

        /// <summary>
        /// This copies this control's DesignMode into each child's OverrideDesignMode and does not
        /// change any position or size. The list is rebuilt on every call, including every paint,
        /// and null entries are skipped.
        /// </summary>
        private void ScaleEmbeddedControls()
        {
            foreach (CustomViewComponentBase aComponent in new List<CustomViewComponentBase>() { m_forwardPower, m_reflectedPower, m_vswr, m_returnLoss, m_rho, m_efficiency, m_reflectedPowerLabel, m_vswrLabel, m_returnLossLabel, m_rhoLabel, m_efficiencyLabel, m_rectangle, m_birdLogo })
            {
                if (aComponent != null)
                {
                    aComponent.OverrideDesignMode = this.DesignMode;
                }
            }
        }

		/// <summary>
		/// Setting the reflected channel moves its three event subscriptions from the old adaptor
		/// to the new one, so replacing or clearing the adaptor leaves no handlers on the old one.
		/// </summary>
		private MeterChannelAdaptor m_reflectedPowerAdaptor;
		[Category("Meters")]
		[DefaultValue(null)]
		[Description("Assigns the reflected power channel to this control.")]
		[DisplayName("Reflected Power Adaptor")]
		public virtual MeterChannelAdaptor ReflectedPowerAdaptor
		{
			get
			{
				return m_reflectedPowerAdaptor;
			}
			set
			{
				if (m_reflectedPowerAdaptor != null)
				{
					m_reflectedPowerAdaptor.BindingChanged -= new EventHandler(adaptor_BindingChanged);
					m_reflectedPowerAdaptor.DataChanged -= new EventHandler(adaptor_DataChanged);
					m_reflectedPowerAdaptor.ConnectionStateChanged -= new EventHandler(adaptor_ConnectionStateChanged);
				}
				m_reflectedPowerAdaptor = value;
				if (m_reflectedPowerAdaptor != null)
				{
					m_reflectedPowerAdaptor.BindingChanged += new EventHandler(adaptor_BindingChanged);
					m_reflectedPowerAdaptor.DataChanged += new EventHandler(adaptor_DataChanged);
					m_reflectedPowerAdaptor.ConnectionStateChanged += new EventHandler(adaptor_ConnectionStateChanged);
				}
				// The reflected readout and the VSWR meter share this adaptor, and a null value is
				// passed on to them as well.
				m_reflectedPower.ChannelAdaptor = m_reflectedPowerAdaptor;
				m_vswr.ReflectedPowerAdaptor = m_reflectedPowerAdaptor;
				// ResolveAdaptor does nothing until both adaptors are set. The control repaints in
				// either case.
				ResolveAdaptor();
				InvalidateEx();
			}
		}
		
		private MeterChannelAdaptor m_forwardPowerAdaptor;
		[Category("Meters")]
		[DefaultValue(null)]
		[Description("Assigns the forward power channel to this control.")]
		[DisplayName("Forward Power Adaptor")]
		public virtual MeterChannelAdaptor ForwardPowerAdaptor
		{
			get
			{
				return m_forwardPowerAdaptor;
			}
			set
			{

				if (m_forwardPowerAdaptor != null)
				{
					m_forwardPowerAdaptor.BindingChanged -= new EventHandler(adaptor_BindingChanged);
					m_forwardPowerAdaptor.DataChanged -= new EventHandler(adaptor_DataChanged);
					m_forwardPowerAdaptor.ConnectionStateChanged -= new EventHandler(adaptor_ConnectionStateChanged);
				}
				m_forwardPowerAdaptor = value;
				if (m_forwardPowerAdaptor != null)
				{
					m_forwardPowerAdaptor.BindingChanged += new EventHandler(adaptor_BindingChanged);
					m_forwardPowerAdaptor.DataChanged += new EventHandler(adaptor_DataChanged);
					m_forwardPowerAdaptor.ConnectionStateChanged += new EventHandler(adaptor_ConnectionStateChanged);
				}
                // The forward adaptor feeds both the forward meter and the VSWR meter's
                // ChannelAdaptor, while the reflected adaptor is the VSWR meter's
                // ReflectedPowerAdaptor.
                m_forwardPower.ChannelAdaptor = m_forwardPowerAdaptor;
				m_vswr.ChannelAdaptor = m_forwardPowerAdaptor;
				ResolveAdaptor();
				InvalidateEx();
			}
		}

        /// <summary>
        /// Both adaptors are resolved against this control together, and only when both are
        /// assigned and IsInitializing is false; if one adaptor is missing, neither is resolved.
        /// BindingChanged from either adaptor and OnEndInit call this again.
        /// </summary>
        protected void ResolveAdaptor()
        {
            if (m_forwardPowerAdaptor != null && m_reflectedPowerAdaptor != null && !this.IsInitializing)
            {
                m_forwardPowerAdaptor.Resolve(this);
                m_reflectedPowerAdaptor.Resolve(this);
            }
        }

		/// <summary>
		/// Runs after base.OnEndInit, so a resolve that was skipped while IsInitializing held gets
		/// another try.
		/// </summary>
		protected override void OnEndInit()
		{
			base.OnEndInit();
            ResolveAdaptor();
		}


		/// <summary>
		/// Re-raises a child's click as this control's own Click, using the child's event args.
		/// </summary>
		private void child_Click(object sender, EventArgs e)
		{
			OnClick(e);
		}

		/// <summary>
		/// A data change on either adaptor re-reads both channels, not just the one that fired.
		/// </summary>
		private void adaptor_DataChanged(object sender, EventArgs e)
		{
			SetValues();
		}

		/// <summary>
		/// Values and dimming are refreshed first, then this control's own connection event is
		/// raised.
		/// </summary>
		private void adaptor_ConnectionStateChanged(object sender, EventArgs e)
		{
			SetValues();
			OnConnectionStateChanged();
		}

		private void adaptor_BindingChanged(object sender, EventArgs e)
		{
            ResolveAdaptor();
		}


		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		/// <summary>
		/// Any resize snaps back to DefaultSize, 456 by 136, so the fixed child coordinates keep
		/// matching the control.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			this.Size = this.DefaultSize;
		}

		/// <summary>
		/// Puts the raw readings, in PowerUnits, into the forward meter and the reflected readout.
		/// It then converts both to watts, so a dBm input becomes linear power before any ratio is
		/// taken.
		/// </summary>
		protected void UpdateValues()
		{
			// Only m_forwardPower is null-checked. It stands for all the meters used below, which
			// the constructor creates before it finishes.
			if (m_forwardPower != null)
			{
				m_forwardPower.Value = this.ForwardPower;
				m_reflectedPower.Value = this.ReflectedPower;

				double forward = PowerConversion.ToWatts(this.ForwardPower, this.PowerUnits);
				double reflected = PowerConversion.ToWatts(this.ReflectedPower, this.PowerUnits);

				// A zero on either side sets the derived meters without calling the conversion
				// helpers, so a zero forward power never reaches a ratio of reflected to forward.
				// Zero reflected with forward power is a matched load: VSWR 1 and 100% efficiency.
				if (forward == 0 || reflected == 0)
				{
					// Examples: forward 0 with reflected 5 gives 0 on all four meters, while
					// forward 100 W with reflected 0 gives VSWR 1, return loss 0, rho 0 and
					// efficiency 100.
					m_vswr.Value = forward == 0 ? 0 : 1;
					m_returnLoss.Value = 0;
					m_rho.Value = 0;
					m_efficiency.Value = forward == 0 ? 0 : 100;
				}
				else
				{
					// Each helper takes watts, reflected first and then forward. The double
					// results are narrowed to float for the meters.
					m_vswr.Value = (float)PowerConversion.GetVswr(reflected, forward);
					m_returnLoss.Value = (float)PowerConversion.GetReturnLoss(reflected, forward);
					m_rho.Value = (float)PowerConversion.GetRho(reflected, forward);
					m_efficiency.Value = (float)PowerConversion.GetEfficiency(reflected, forward);
				}
			}
		}

		/// <summary>
		/// Decimal places for the reflected readout: W and mW show whole numbers, dBm one decimal
		/// and kW three. Any other unit keeps the starting value of 2.
		/// </summary>
		protected static int GetDecimalPlaces(PowerInputUnits units)
		{
			int decimals = 2;
			switch(units)	
			{
				case PowerInputUnits.W:
					decimals = 0;
					break;
				case PowerInputUnits.dBm:
					decimals = 1;
					break;
				case PowerInputUnits.kW:
					decimals = 3;
					break;
				case PowerInputUnits.mW:
					decimals = 0;
					break;

			}
			return decimals;
		}

		/// <summary>
		/// Copies each connected adaptor's value into ForwardPower or ReflectedPower. Each
		/// assignment runs UpdateValues, so between the two assignments the derived meters combine
		/// the new forward reading with the previous reflected one.
		/// </summary>
		protected void SetValues()
		{
			if (m_forwardPowerAdaptor != null && m_forwardPowerAdaptor.IsConnected)
			{
				this.ForwardPower = m_forwardPowerAdaptor.Value;
				m_forwardPower.ForceDim = false;
				// Input A of the dual-input meters is the forward channel, and input B is the
				// reflected one.
				m_returnLoss.SetIsConnectedA(true);
				m_rho.SetIsConnectedA(true);
				m_efficiency.SetIsConnectedA(true);
			}
			else
			{
				// When the forward adaptor is absent or disconnected, ForwardPower keeps its last
				// value and the forward meter is dimmed rather than zeroed.
				m_forwardPower.ForceDim = true;
				m_returnLoss.SetIsConnectedA(false);
				m_rho.SetIsConnectedA(false);
				m_efficiency.SetIsConnectedA(false);
			}

			// The reflected readout gets no dimming flag here. Only the dual-input meters learn
			// that input B is disconnected, and ReflectedPower keeps its last value.
			if (m_reflectedPowerAdaptor != null && m_reflectedPowerAdaptor.IsConnected)
			{
				this.ReflectedPower = m_reflectedPowerAdaptor.Value;
				m_returnLoss.SetIsConnectedB(true);
				m_rho.SetIsConnectedB(true);
				m_efficiency.SetIsConnectedB(true);
			}
			else
			{
				m_returnLoss.SetIsConnectedB(false);
				m_rho.SetIsConnectedB(false);
				m_efficiency.SetIsConnectedB(false);
			}
		}
	}
}
