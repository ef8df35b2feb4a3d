/*
 * Drives a numbered sequence of states over a GSC connection. Subclasses mark public methods with
 * state attributes, and the constructor maps them to state numbers. RunStateMachine loops on the
 * calling thread, starting the current state's handler asynchronously once the previous run has
 * finished and its response window has passed. Incoming packets go to the response handler for the
 * current state, which may call CompleteState to advance or RestartState to retry; reaching
 * MaxTries calls Timeout, which ends the loop through Done. m_lock serialises the loop, the
 * handlers and packet dispatch.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ValreVex.RemoteControls.Gsc.IO;
using ValreVex.RemoteControls.Gsc.Protocol;
using ValreVex.Core.IO;
using System.Threading;

namespace ValreVex.RemoteControls.Gsc
{
    public abstract class GscStateMachineBase
    {
        private delegate void StateInvoker();

        private object m_lock = new object();

        private volatile int m_state;
        private volatile bool m_done;
        /// <summary>
        /// True from BeginInvokeState until EndInvokeState finishes, which keeps the loop from
        /// starting a second run of a handler.
        /// </summary>
        private volatile bool m_stateBusy;

        protected Dictionary<int, StateHandler> StateHandlers { get; private set; }
        protected Dictionary<int, ResponseHandler> ResponseHandlers { get; private set; }

        protected Dictionary<int, bool> StateConditionResults { get; private set; }

        protected DateTime NextTry { get; set; }
        protected int MaxTries { get; set; }
        protected virtual int MaxResponseTime { get; private set; }
        protected int TryCount { get; set; }

        protected IGscConnection MyConnection { get; private set; }

        protected int State
        {
            get { return m_state; }
            set { m_state = value; }
        }

        protected bool Done
        {
            get { return m_done; }
            set { m_done = value; }
        }

        protected GscStateMachineBase(IGscConnection connection, int maxTries, int maxResponseTime, Type enumType)
        {
            MyConnection = connection;
            MaxTries = maxTries;
            MaxResponseTime = maxResponseTime;
            StateHandlers = new Dictionary<int, StateHandler>();
            ResponseHandlers = new Dictionary<int, ResponseHandler>();
            // GetMethods returns only public methods, so handlers must be public. A repeated state
            // number makes Add throw, and a method carrying both attributes is registered only as
            // a state handler.
            foreach (MethodInfo methodInfo in this.GetType().GetMethods())
            {
                object[] o = methodInfo.GetCustomAttributes(typeof(GscStateHandlerAttribute), true);
                if (o.Length > 0)
                {
                    StateHandlers.Add(((GscStateHandlerAttribute)o[0]).State, (StateHandler)Delegate.CreateDelegate(typeof(StateHandler), this, methodInfo.Name));
                }
                else
                {
                    o = methodInfo.GetCustomAttributes(typeof(GscStateResponseHandlerAttribute), true);
                    if (o.Length > 0)
                    {
                        ResponseHandlers.Add(((GscStateResponseHandlerAttribute)o[0]).State, (ResponseHandler)Delegate.CreateDelegate(typeof(ResponseHandler), this, methodInfo.Name));
                    }
                }
            }
            StateConditionResults = new Dictionary<int, bool>();
            // One false entry per value of enumType, so CompleteState and RestartState can index
            // by State for any state of that enum.
            foreach (int value in Enum.GetValues(enumType))
            {
                StateConditionResults.Add(value, false);
            }
            MyConnection.PacketReceived += new EventHandler<PacketEventArgs<Packet>>(connection_PacketReceived);
            MyConnection.Disconnected += new EventHandler<DisconnectedEventArgs>(connection_Disconnected);
        }

        protected void RunStateMachine()
        {
            while (!Done)
            {
                lock (m_lock)
                {
                    // A state starts only when no handler is running and NextTry has passed.
                    // Example with MaxTries 3: three invocations each wait MaxResponseTime, then
                    // the fourth pass finds TryCount 3 and calls Timeout.
                    if (!m_stateBusy && DateTime.Now >= NextTry)
                    {
                        if (TryCount >= MaxTries)
                        {
                            Timeout();
                        }
                        else
                        {
                            if (!Done)
                            {
                                PrepareState();
                                BeginInvokeState();
                            }
                        }
                    }
                }
                Thread.Sleep(1);
            }
            // Removing new delegate instances works because delegates with the same target and
            // method compare equal.
            MyConnection.PacketReceived -= new EventHandler<PacketEventArgs<Packet>>(connection_PacketReceived);
            MyConnection.Disconnected -= new EventHandler<DisconnectedEventArgs>(connection_Disconnected);
        }

        /// <summary>
        /// Moves to State + 1 with TryCount 0 and starts it at once, leaving TryCount 1. The next
        /// value must have a StateHandlers entry, or the lookup in InvokeState throws and its catch
        /// reconnects.
        /// </summary>
        protected virtual void CompleteState()
        {
            StateConditionResults[State] = true;
            SetState(State + 1);
            BeginInvokeState();
        }

        protected void RestartState()
        {
            StateConditionResults[State] = false;
            TryCount = 0;
            NextTry = DateTime.MinValue;
            BeginInvokeState();
        }

        protected virtual void SetState(int state)
        {
            SetState(state, 0);
        }

        protected void SetState(int state, int tryCount)
        {
            State = state;
            TryCount = tryCount;
            NextTry = DateTime.MinValue;
        }

        /// <summary>
        /// Each call counts as one try and pushes NextTry out by MaxResponseTime. The handler runs
        /// on a thread-pool thread through the delegate's BeginInvoke and waits for m_lock, which
        /// RunStateMachine holds while calling this.
        /// </summary>
        protected void BeginInvokeState()
        {
            m_stateBusy = true;
            TryCount++;
            NextTry = DateTime.Now.AddMilliseconds(MaxResponseTime);
            StateInvoker stateInvoker = new StateInvoker(InvokeState);
            stateInvoker.BeginInvoke(EndInvokeState, stateInvoker);
        }

        private void InvokeState()
        {
            try
            {
                lock (m_lock)
                {
                    StateHandlers[State]();
                }
            }
            catch (Exception)
            {
                MyConnection.Disconnect();
                MyConnection.Connect();
            }
        }

        private void EndInvokeState(IAsyncResult result)
        {
            // EndInvoke completes the asynchronous call; clearing m_stateBusy under the lock lets
            // the loop start the next try once NextTry passes.
            lock (m_lock)
            {
                ((StateInvoker)result.AsyncState).EndInvoke(result);
                m_stateBusy = false;
            }
        }

        protected virtual void PrepareState() { }

        protected virtual void Timeout()
        {
            Fail();
        }

        protected virtual void Fail()
        {
            Done = true;
        }

        public virtual void Cancel()
        {
            Fail();
        }

        /// <summary>
        /// Once Done is set a disconnect is ignored; before that it fails the machine.
        /// </summary>
        protected virtual void connection_Disconnected(object sender, DisconnectedEventArgs e)
        {
            if (Done)
            {
                return;
            }

            Fail();
        }

        protected void connection_PacketReceived(object sender, PacketEventArgs<Packet> e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            // Packets that arrive in a state with no response handler are dropped.
            lock (m_lock)
            {
                if (ResponseHandlers.ContainsKey(State))
                {
                    ResponseHandlers[State](e.Packet);
                }
            }
        }
    }
}
