/*
 * Tree nodes for browsing networks, their units and each unit's channels, with children built only
 * on demand. Each DynamicNode starts with a "..." placeholder child, and LoadChildNodes swaps it
 * for the real children once. A NetworkNode expands to one UnitNode for every unit across all of
 * its sites. A UnitNode expands to meter, status and command category nodes plus two unit-level
 * entries, all FunctionTreeNodes. Their parameters are the quoted network name, the unit id and,
 * for channels, a 1-based channel number.
 */
using System;
using System.Windows.Forms;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Dialogs {
	internal abstract class DynamicNode : TreeNode {
		/// <summary>
		/// Set once children are loaded, so later calls neither reload nor duplicate them.
		/// </summary>
		private Boolean m_expanded;
		protected abstract void LoadChildren();

		protected DynamicNode(String text) : base(text) {
			// The placeholder gives the node a child before anything is loaded.
			this.Nodes.Add("...");
		}

		public void LoadChildNodes() {
			if (!m_expanded) {
				this.Nodes.Clear();
				this.LoadChildren();
				// This is set only after LoadChildren returns. If it throws, the next call clears
				// the nodes and tries again.
				m_expanded = true;
			}
		}
	}

	internal class NetworkNode : DynamicNode {

		public INetwork Network { get; private set; }

		public NetworkNode(INetwork network) : base(network.NetworkName) {
			this.Network = network;
		}

		protected override void LoadChildren() {
			// Reader locks are held while enumerating the sites and each site's units. Units from
			// every site are flattened directly under the network node.
			using (this.Network.Sites.CreateReaderLock()) {
				foreach (IRemoteControlSite site in this.Network.Sites) {
					using (site.Units.CreateReaderLock()) {
						foreach (IUnit unit in site.Units) {
							this.Nodes.Add(new UnitNode(this.Network.NetworkName, unit));
						}
					}
				}
			}
		}
	}

	internal class UnitNode : DynamicNode {

		public IUnit Unit { get; private set; }
		public String NetworkName { get; private set; }

		public UnitNode(String networkName, IUnit unit) : base(unit.ToString()) {
			this.Unit = unit;
			this.NetworkName = networkName;
		}

		protected override void LoadChildren() {
			//Create category nodes
			TreeNode meterNode = new TreeNode("Meter channels");
			TreeNode statusNode = new TreeNode("Status Channels");
			TreeNode commandNode = new TreeNode("Command Channels");
			this.Nodes.Add(meterNode);
			this.Nodes.Add(statusNode);
			this.Nodes.Add(commandNode);

			// The network name is wrapped in double quotes as a string argument, while the unit id
			// is passed unquoted.
			String networkArg = String.Format("\"{0}\"", this.NetworkName);
			String unitArg = this.Unit.UnitId.ToString();

			//Add meter channels
			if (this.Unit.MeterChannels != null) {
				// A null collection adds no channels, but the empty category node stays.
				foreach (IMeterChannel channel in this.Unit.MeterChannels) {
					String text = channel.ToString();
					// Channels whose text is null or empty are skipped.
					if (!String.IsNullOrEmpty(text)) {
						// Channel numbers are shifted to 1-based, so ChannelNumber 2 on unit 5 of
						// network N gives Meter("N", 5, 3).
						meterNode.Nodes.Add(new FunctionTreeNode(
							text,
							"Meter", "Returns the value of the meter channel.",
							networkArg, unitArg, (channel.ChannelNumber + 1).ToString()
						));
					}
				}
			}

			//Add status channels
			if (this.Unit.StatusChannels != null) {
				foreach (IStatusChannel channel in this.Unit.StatusChannels) {
					String text = channel.ToString();
					if (!String.IsNullOrEmpty(text)) {
						statusNode.Nodes.Add(new FunctionTreeNode(
							text,
							"Status", "Returns the value of the status channel.",
							networkArg, unitArg, (channel.ChannelNumber + 1).ToString()
						));
					}
				}
			}

			//Add command channels
			if (this.Unit.CommandChannels != null) {
				foreach (ICommandChannel channel in this.Unit.CommandChannels) {
					String text = channel.ToString();
					if (!String.IsNullOrEmpty(text)) {
						// Each command channel gets its own node holding relay Raised and Lowered
						// entries.
						TreeNode channelNode = new TreeNode(text);
						commandNode.Nodes.Add(channelNode);

						//Relays 
						channelNode.Nodes.Add(new FunctionTreeNode("Raised", "RelayRaised", "Returns true if the command channel relay is raised.", networkArg, unitArg, (channel.ChannelNumber + 1).ToString()));
						channelNode.Nodes.Add(new FunctionTreeNode("Lowered", "RelayLowered", "Returns true if the command channel relay is lowered.", networkArg, unitArg, (channel.ChannelNumber + 1).ToString()));
					}
				}
			}

			//Add Unit constants like InAlarm, MaintMode etc
			this.Nodes.Add(new FunctionTreeNode("In Alarm", "InAlarm", "Returns true if the site is in alarm.", networkArg, unitArg));
			// Unit-level entries take only the network and unit arguments and come after the three
			// category nodes.
			this.Nodes.Add(new FunctionTreeNode("Maintenance Mode", "MaintMode", "Returns true if the site is in maintenance mode.", networkArg, unitArg));
		}
	}
}
