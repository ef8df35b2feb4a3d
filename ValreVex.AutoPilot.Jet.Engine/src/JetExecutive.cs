/*
 * Steps one flowchart through its objects, one object per Run call. Run maps the object's class to
 * a FlowchartObjectType, checks the site connection its settings need, then calls the handler
 * method carrying a matching FlowchartObjectHandler attribute. Action and condition objects run an
 * execution helper that is kept between calls while it returns Stay, so a caller that gets Stay
 * must call Run again with the same object. A Move leaves the target in NextObject and an Error
 * leaves the reason in LastError; the type maps behind the dispatch are built once by reflection
 * and shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers;
using ValreVex.AutoPilot.Jet.ObjectSettings;
using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;
using ValreVex.RemoteControls.ObjectModel;
using System.Timers;

namespace ValreVex.AutoPilot.Jet.Engine {
    
    internal sealed class JetExecutive {
        
        #region Members ^^^^^
        
        /// <summary>
        /// Site whose connection this executive started and has not yet seen connected; while it is
        /// set, a further NotConnected report counts as a failed attempt rather than a new one.
        /// </summary>
        private IUserConnectable m_currentConnectingSite;
        private IFlowchartInformation m_myFlowchart;
        /// <summary>
        /// Helper of the action or condition now running; kept while it returns Stay and cleared on
        /// any other outcome or by Stop.
        /// </summary>
        private IExecutionHelper m_currentHelper;
        /// <summary>
        /// Per-instance handlers bound to this object, built from s_objectHandlerMethods.
        /// </summary>
        private Dictionary<FlowchartObjectType, FlowchartObjectHandler> m_objectHandlers;
        private static Dictionary<FlowchartObjectType, MethodInfo> s_objectHandlerMethods;
        /// <summary>
        /// Maps each flowchart object class to its FlowchartObjectType, read from
        /// FlowchartObjectTypeAttribute.
        /// </summary>
        private static Dictionary<Type, FlowchartObjectType> s_objectTypes;
        /// <summary>
        /// Maps each settings class to its FlowchartSettingsObjectType, read from
        /// FlowchartSettingsTypeAttribute; HandleAction uses it to pick a helper.
        /// </summary>
        private static Dictionary<Type, FlowchartSettingsObjectType> s_settingsTypes;
        /// <summary>
        /// Helper factory keyed by settings type; HandleAction asks it whether a helper exists and
        /// creates one from the object's settings.
        /// </summary>
        private static ConstructorDictionary<IExecutionHelper, FlowchartSettingsObjectType> s_executionHelpers = new ConstructorDictionary<IExecutionHelper, FlowchartSettingsObjectType>(typeof(IFlowchartObjectSettings));
        /// <summary>
        /// Started the first time a site's unit is not found; its Elapsed event sets
        /// m_CheckConnectionUnitMissing, which turns the next missed lookup into a failure.
        /// </summary>
        private Timer m_CheckConnectionUnitMissingTimer;
        private bool m_CheckConnectionUnitMissing;
        /// <summary>
        /// 10000 ms gives a missing unit ten seconds to appear before the step fails.
        /// </summary>
        private const int MAX_UNIT_MISSING_TIMEOUT_MS = 10000; // Milliseconds

        #endregion

        #region Static Methods

        private delegate ActionExecutionResult ActionExecutionHandler(IFlowchartObjectSettings settings);

        /// <summary>
        /// Signature that every method marked with FlowchartObjectHandler must have, or
        /// CreateDelegate fails while the handlers are built.
        /// </summary>
        private delegate FlowchartObjectExecutionResult FlowchartObjectHandler(IFlowchartObject flowchartObject);
        
        #endregion
        
        #region Public Properties ^^^^^
        
        /// <summary>
        /// Id of the object to run next; written only when a handler returns Move.
        /// </summary>
        public Guid NextObject { get; private set; }

        public string LastError { get; private set; }
        
        public ActiveFlowchartState MyState { get; private set; }
        
        #endregion
        
        /// <summary>
        /// The state starts as Running, and the handler maps are ready before the first Run.
        /// </summary>
        public JetExecutive(IFlowchartInformation myFlowchart) {
            m_myFlowchart = myFlowchart;
            MyState = ActiveFlowchartState.Running;
            InitializeObjectHandlers();
        }

        /// <summary>
        /// Guards the one-time build of the static maps, which all instances share.
        /// </summary>
        private static object s_lock = new object();

        /// <summary>
        /// Fills the three static maps on first use, then binds every handler method to this
        /// instance. Type scanning covers only the assembly that defines each interface.
        /// </summary>
        private void InitializeObjectHandlers() {
            lock(s_lock) {
                if(s_objectTypes == null) {
                    s_objectTypes = new Dictionary<Type, FlowchartObjectType>();
                    foreach(Type type in typeof(IFlowchartObject).Assembly.GetTypes()) {
                        object[] typeAttributes = type.GetCustomAttributes(typeof(FlowchartObjectTypeAttribute), false);
                        if(typeAttributes.Length > 0) {
                            s_objectTypes.Add(type, ((FlowchartObjectTypeAttribute)typeAttributes[0]).DictionaryKey);
                        }
                    }
                }
                if(s_settingsTypes == null) {
                    s_settingsTypes = new Dictionary<Type, FlowchartSettingsObjectType>();
                    foreach(Type type in typeof(IFlowchartObjectSettings).Assembly.GetTypes()) {
                        object[] typeAttributes = type.GetCustomAttributes(typeof(FlowchartSettingsTypeAttribute), false);
                        if(typeAttributes.Length > 0) {
                            s_settingsTypes.Add(type, ((FlowchartSettingsTypeAttribute)typeAttributes[0]).DictionaryKey);
                        }
                    }
                }
                if(s_objectHandlerMethods == null) {
                    s_objectHandlerMethods = new Dictionary<FlowchartObjectType, MethodInfo>();
                    // GetMethods returns public methods only, so handler methods must be public;
                    // two methods claiming the same object type make Add throw.
                    foreach(MethodInfo method in GetType().GetMethods()) {
                        foreach(FlowchartObjectHandlerAttribute attribute in method.GetCustomAttributes(typeof(FlowchartObjectHandlerAttribute), true)) {
                            s_objectHandlerMethods.Add(attribute.ObjectType, method);
                        }
                    }
                }
                m_objectHandlers = new Dictionary<FlowchartObjectType, FlowchartObjectHandler>();
                foreach(KeyValuePair<FlowchartObjectType, MethodInfo> handlerPair in s_objectHandlerMethods) {
                    // The delegate is bound to this instance by method name, so each handler must
                    // be an instance method whose signature matches FlowchartObjectHandler.
                    m_objectHandlers.Add(handlerPair.Key, (FlowchartObjectHandler)Delegate.CreateDelegate(typeof(FlowchartObjectHandler), this, handlerPair.Value.Name));
                }
            }
        }
        
        /// <summary>
        /// Sets the state back to Running, because an earlier Run may have left it Connecting, and
        /// moves along the primary path; an object without ISupportsPrimaryGoto gives Error.
        /// </summary>
        [FlowchartObjectHandler(FlowchartObjectType.GotoNext)]
        [FlowchartObjectHandler(FlowchartObjectType.JumpToStep)]
        [FlowchartObjectHandler(FlowchartObjectType.JumpToGroup)]
        public FlowchartObjectExecutionResult HandleGoto(IFlowchartObject flowchartObject) {
            MyState = ActiveFlowchartState.Running;
            return SetPrimaryGoto(flowchartObject as ISupportsPrimaryGoto);
        }

        /// <summary>
        /// Stop drops the helper, marks the flowchart Stopped and unregisters its subscriptions
        /// before Finished is returned.
        /// </summary>
        [FlowchartObjectHandler(FlowchartObjectType.EndProgram)]
        public FlowchartObjectExecutionResult HandleEnd(IFlowchartObject flowchartObject) {
            Stop();
            return FlowchartObjectExecutionResult.Finished;
        }
        
        /// <summary>
        /// Finds a helper through the chain of settings class, settings type and helper factory;
        /// any broken link ends in the same unsupported error. A helper is created only when none
        /// is held, so calls that repeat after Stay reuse it.
        /// </summary>
        [FlowchartObjectHandler(FlowchartObjectType.Action)]
        [FlowchartObjectHandler(FlowchartObjectType.Condition)]
        public FlowchartObjectExecutionResult HandleAction(IFlowchartObject flowchartObject) {
            FlowchartObjectExecutionResult result;
            if(flowchartObject.Settings != null) {
                Type type = flowchartObject.Settings.GetType();
                if(s_settingsTypes.ContainsKey(type)) {
                    FlowchartSettingsObjectType key = s_settingsTypes[type];
                    if(s_executionHelpers.ContainsKey(key)) {
                        if(m_currentHelper == null) {
                            m_currentHelper = s_executionHelpers.CreateInstance(key, flowchartObject.Settings);
                        }
                        if(m_currentHelper != null) {
                            try {
                                // GotoPrimary and GotoAlternate become a Move to the matching
                                // target. Error copies the helper's message. Anything else keeps
                                // the step in place and copies the helper's state into MyState.
                                switch(m_currentHelper.Run()) {
                                    case ActionExecutionResult.GotoPrimary:
                                        result = SetPrimaryGoto(flowchartObject as ISupportsPrimaryGoto);
                                        break;
                                    case ActionExecutionResult.GotoAlternate:
                                        result = SetAlternateGoto(flowchartObject as ISupportsAlternateGoto);
                                        break;
                                    case ActionExecutionResult.Error:
                                        LastError = m_currentHelper.LastError;
                                        result = FlowchartObjectExecutionResult.Error;
                                        break;
                                    default:
                                        MyState = m_currentHelper.MyState;
                                        result = FlowchartObjectExecutionResult.Stay;
                                        break;
                                }
                            } catch (FlowchartUnexpectedException ex) {
                                LastError = ex.Message;
                                result = FlowchartObjectExecutionResult.Error;
                                ApplicationLog.WriteFormattedEntry(ex, "Internal Jet error in {0}.", m_myFlowchart.Name);
                            }
                        } else {
                            LastError = "Unsupported action or condition: " + flowchartObject;
                            result = FlowchartObjectExecutionResult.Error;
                        }
                    } else {
                        LastError = "Unsupported action or condition: " + flowchartObject;
                        result = FlowchartObjectExecutionResult.Error;
                    }
                } else {
                    LastError = "Unsupported action or condition: " + flowchartObject;
                    result = FlowchartObjectExecutionResult.Error;
                }
            } else {
                LastError = "Unsupported action or condition: " + flowchartObject;
                result = FlowchartObjectExecutionResult.Error;
            }
            // Any outcome but Stay drops the helper, so the next object gets a fresh one.
            if(result != FlowchartObjectExecutionResult.Stay) {
                m_currentHelper = null;
            }
            return result;
        }
        
        /// <summary>
        /// Marks the whole flowchart as in error, not just the step.
        /// </summary>
        [FlowchartObjectHandler(FlowchartObjectType.Invalid)]
        public FlowchartObjectExecutionResult HandleInvalid(IFlowchartObject flowchartObject) {
            MyState = ActiveFlowchartState.Error;
            LastError = "Invalid object: " + flowchartObject + ".";
            return FlowchartObjectExecutionResult.Error;
        }

        /// <summary>
        /// Looks up the object's type and handler, then checks the connection before every call,
        /// including repeats while a helper stays. Connecting yields Stay with the state set to
        /// Connecting. A failed check yields Error, with LastError already set by CheckConnection.
        /// </summary>
        public FlowchartObjectExecutionResult Run(IFlowchartObject flowchartObject) {
            FlowchartObjectExecutionResult result;
            Type objectType = flowchartObject.GetType();
            if(s_objectTypes.ContainsKey(objectType)) {
                FlowchartObjectType type = s_objectTypes[objectType];
                if(m_objectHandlers.ContainsKey(type)) {
                    switch (CheckConnection(flowchartObject)) {
                        case ConnectionState.OK:
                            // The diagnostic is skipped while a helper is held, so a staying
                            // action is reported once rather than on every call.
                            if (m_currentHelper == null) {
                                JetEngine.Instance.OnActiveFlowchartDiagnostics(m_myFlowchart, "Executing " + flowchartObject + ".");
                            }
                            result = m_objectHandlers[type](flowchartObject);
                            break;
                        case ConnectionState.Connecting:
                            MyState = ActiveFlowchartState.Connecting;
                            result = FlowchartObjectExecutionResult.Stay;
                            break;
                        default:
                            result = FlowchartObjectExecutionResult.Error;
                            break;
                    }
                } else {
                    LastError = "Unsupported object type for " + flowchartObject + ".";
                    result = FlowchartObjectExecutionResult.Error;
                }
            } else {
                LastError = "Unsupported object type for " + flowchartObject + ".";
                result = FlowchartObjectExecutionResult.Error;
            }
            return result;
        }

        /// <summary>
        /// Also called by HandleEnd; because the helper is cleared, a later Run starts the current
        /// object over.
        /// </summary>
        public void Stop() {
            m_currentHelper = null;
            MyState = ActiveFlowchartState.Stopped;
            JetEngine.Instance.Subscriptions.UnregisterSubscriber(m_myFlowchart);
        }
        
        /// <summary>
        /// A null target gives Error, and the message then reads "Invalid object: ." because a null
        /// concatenates as an empty string.
        /// </summary>
        private FlowchartObjectExecutionResult SetPrimaryGoto(ISupportsPrimaryGoto flowchartObject) {
            FlowchartObjectExecutionResult result;
            if(flowchartObject == null) {
                result = FlowchartObjectExecutionResult.Error;
                LastError = "Invalid object: " + flowchartObject + ".";
            } else {
                result = FlowchartObjectExecutionResult.Move;
                NextObject = flowchartObject.PrimaryGoto;
            }
            return result;
        }
        
        /// <summary>
        /// Works like SetPrimaryGoto but moves to AlternateGoto, the other branch of a condition.
        /// </summary>
        private FlowchartObjectExecutionResult SetAlternateGoto(ISupportsAlternateGoto flowchartObject) {
            FlowchartObjectExecutionResult result;
            if(flowchartObject == null) {
                result = FlowchartObjectExecutionResult.Error;
                LastError = "Invalid object: " + flowchartObject + ".";
            } else {
                result = FlowchartObjectExecutionResult.Move;
                NextObject = flowchartObject.AlternateGoto;
            }
            return result;
        }

        private enum ConnectionState { OK, Connecting, Failed }
        
        /// <summary>
        /// Objects without settings, or whose settings aren't SiteSettingsBase, need no site and
        /// pass at once. Otherwise the network must exist and the unit is looked up by site id.
        /// LastError is preset before the lookup and stays set even when the result is OK.
        /// </summary>
        private ConnectionState CheckConnection(IFlowchartObject flowchartObject) {
            if (flowchartObject.Settings == null) {
                return ConnectionState.OK;
            }
            SiteSettingsBase siteSettingsBase = flowchartObject.Settings as SiteSettingsBase;
            if (siteSettingsBase == null) {
                return ConnectionState.OK;
            }
            if (!SiteManager.Networks.Contains(siteSettingsBase.NetworkName)) {
                LastError = "Network not found: " + siteSettingsBase.NetworkName + ".";
                return ConnectionState.Failed;
            }
            ConnectionState result = ConnectionState.Failed;
            LastError = "Assumed Failure";
            IUnit unit = SiteManager.Networks[siteSettingsBase.NetworkName].GetUnit(siteSettingsBase.SiteId);
            
            if (unit != null) {
                // Found unit, disable and clear up timer if it's running from a previously missing unit.
                if (m_CheckConnectionUnitMissingTimer != null) {
                    m_CheckConnectionUnitMissingTimer.Elapsed -= m_CheckConnectionUnitMissingTimer_Elapsed;
                    m_CheckConnectionUnitMissingTimer.Stop();
                }
                m_CheckConnectionUnitMissingTimer = null;
                m_CheckConnectionUnitMissing = false;
                
                switch (unit.MySite.SiteConnectionState) {
                    case SiteConnectionState.Connected:
                        result = ConnectionState.OK;
                        // A subscription is registered here only when this executive did not start
                        // the connection; Connect already registers one for its own attempts.
                        if (m_currentConnectingSite == null) {
                            IUserConnectable userConnectable = unit.MySite as IUserConnectable;
                            if (userConnectable != null) {
                                JetEngine.Instance.Subscriptions.RegisterSubscriber(new SiteSubscription(userConnectable), m_myFlowchart);
                            }
                        }
                        m_currentConnectingSite = null;
                        break;
                    case SiteConnectionState.Connecting:
                        result = ConnectionState.Connecting;
                        break;
                    // Disconnecting is waited out like Connecting, and the pending attempt is
                    // forgotten, so a following NotConnected starts a new Connect instead of
                    // failing.
                    case SiteConnectionState.Disconnecting:
                        result = ConnectionState.Connecting;
                        m_currentConnectingSite = null;
                        break;
                    case SiteConnectionState.NotConnected:
                        result = Connect(unit.MySite);
                        break;
                    default:
                        LastError = "Unknown SiteConnectionState:" + unit.MySite.SiteConnectionState;
                        result = ConnectionState.Failed;
                        break;
                }
            } else {
                // Creating a thread for missing units is an optimization to allow the network to get a few seconds to initialize.
                if (m_CheckConnectionUnitMissingTimer == null) {
                    m_CheckConnectionUnitMissing = false;
                    m_CheckConnectionUnitMissingTimer = new Timer(MAX_UNIT_MISSING_TIMEOUT_MS);
                    m_CheckConnectionUnitMissingTimer.Elapsed += m_CheckConnectionUnitMissingTimer_Elapsed;
                    m_CheckConnectionUnitMissingTimer.Start();
                }
                
                // Example: the unit is missing from t = 0. Every Run returns Stay with state
                // Connecting, and the first call after the timer fires near t = 10 s returns Error
                // with a site-not-found message.
                if (m_CheckConnectionUnitMissing) {
                    // Disable the timer and if it gets to this point it means the unit was not found.
                    m_CheckConnectionUnitMissingTimer.Elapsed -= m_CheckConnectionUnitMissingTimer_Elapsed;
                    m_CheckConnectionUnitMissingTimer.Stop();
                    m_CheckConnectionUnitMissingTimer = null;
                    m_currentConnectingSite = null;
                    LastError = "Site not found on " + siteSettingsBase.NetworkName + " (#" + siteSettingsBase.SiteId + ").";
                    result = ConnectionState.Failed;
                } else {
                    // Unit has not been found so assume it is connecting to give it the chance to show up.
                    result = ConnectionState.Connecting;
                }
            }
            return result;
        }

        /// <summary>
        /// This event gets triggered by the ticker timer if no attempt was able to locate
        /// the unit after the timeout period.
        /// </summary>
        private void m_CheckConnectionUnitMissingTimer_Elapsed(object sender, ElapsedEventArgs e) {
            // Runs on a timer thread and only raises the flag; CheckConnection does the cleanup on
            // its next miss.
            m_CheckConnectionUnitMissing = true;
        }
        
        /// <summary>
        /// The first call for a NotConnected site starts an attempt and returns Connecting. A
        /// second call while the attempt is still recorded means the site fell back to NotConnected
        /// without connecting, so the attempt is given up, its subscription unregistered and Failed
        /// returned.
        /// </summary>
        private ConnectionState Connect(IRemoteControlSite site) {
            ConnectionState result;
            IUserConnectable userConnectable = site as IUserConnectable;
            if (userConnectable == null) {
                LastError = "Site not connectable: " + site + ".";
                result = ConnectionState.Failed;
            } else {
                if (m_currentConnectingSite == null) {
                    m_currentConnectingSite = userConnectable;
                    result = ConnectionState.Connecting;
                    bool disconnectOnUnsubscribe = false;
                    // The connection manager gets the first chance. Only when it is absent or
                    // declines does this code connect directly, and then the subscription will
                    // disconnect the site when it is dropped.
                    if (JetEngine.Instance.ConnectionManager == null || !JetEngine.Instance.ConnectionManager.ConnectAutomaticallyIfNeeded(userConnectable)) {
                        userConnectable.Connect(ConnectionCause.AutomaticFunction);
                        disconnectOnUnsubscribe = true;
                    }
                    JetEngine.Instance.OnActiveFlowchartDiagnostics(m_myFlowchart, "Connecting to " + site + ".");
                    JetEngine.Instance.Subscriptions.RegisterSubscriber(new SiteSubscription(userConnectable), m_myFlowchart);
                    // The subscription is fetched back by site, the key SiteSubscription exposes,
                    // so the flag lands on whichever subscription is registered for that site.
                    SiteSubscription siteSubscription = JetEngine.Instance.Subscriptions[userConnectable].Target as SiteSubscription;
                    if (siteSubscription != null) {
                        siteSubscription.DisconnectOnUnsubscribe = disconnectOnUnsubscribe;
                    }
                } else {
                    LastError = "Unable to connect to " + m_currentConnectingSite + ".";
                    result = ConnectionState.Failed;
                    JetEngine.Instance.Subscriptions.UnregisterSubscriber(new SiteSubscription(m_currentConnectingSite), m_myFlowchart);
                    m_currentConnectingSite = null;
                }
            }
            return result;
        }
    }
    
    /// <summary>
    /// AllowMultiple lets one method handle several object types, as HandleGoto and HandleAction
    /// do.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class FlowchartObjectHandlerAttribute : Attribute {
        public FlowchartObjectType ObjectType { get; private set; }
        public FlowchartObjectHandlerAttribute(FlowchartObjectType objectType) {
            ObjectType = objectType;
        }
    }
}
