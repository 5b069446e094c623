using System;
using System.Collections;
using System.Threading;
using hr.brarerix.mgw.client.exceptions;
using Stub = org.csapi.www.schema.parlayx.common.v1_0.Stub;

namespace hr.brarerix.mgw.client.common
{

    /// <summary> 
    /// Class offering basic functionality of managing communications with mGain2 server. 
    /// <p>
    /// For more details please refer to OSA/Parlay X overview.
    /// </p>  
    /// </summary>
    public abstract class AbstractManager2
    {

        /// <summary>
        /// Milliseconds, so 30000 is 30 seconds.
        /// </summary>
        private static readonly int DEFAULT_TIMEOUT = 30000;
        private static readonly bool DEFAULT_THREADED_LISTENER = true;
        /// <summary>
        /// Stands in for null optional strings so they are never sent as null.
        /// </summary>
        private static readonly System.String OPTIONAL_STRING_VALUE = "";

        protected System.String serverURL;
        protected int timeout = DEFAULT_TIMEOUT;

        protected bool threadedListener = DEFAULT_THREADED_LISTENER;

        protected System.String username;
        protected System.String password;

        /// <summary>
        /// Keyed listener registry shared with subclasses; Hashtable allows one value per key, so
        /// registering again under a key replaces the earlier listener.
        /// </summary>
        protected System.Collections.Hashtable listeners = System.Collections.Hashtable.Synchronized(new System.Collections.Hashtable());

        /// <summary>
        /// Called on every ServerURL assignment, after serverURL has been normalised, so
        /// implementations can build port URLs by appending names.
        /// </summary>
        protected abstract void initPortsURLs();

        protected void applyCredentialsToStub(System.String username, System.String password, Stub stub)
        {
            stub.Username = username;
            stub.Password = password;
        }

        protected void applyTimeoutToStub(Stub stub)
        {
            stub.Timeout = timeout;
        }


        /// <summary>
        /// Defines maximum time in milliseconds of waiting for response from server.
        /// </summary> 
        /// <value> 
        /// Number of milliseconds to wait for response from server.
        /// </value>
        public int Timeout
        {
            get
            {
                return timeout;
            }

            // No range check is made; the value is copied to a stub only when applyTimeoutToStub
            // runs.
            set
            {
                timeout = value;
            }
        }

        /// <summary>
        /// Defines wheter Listener is invoked in new thread.
        /// </summary>
        /// <value> if true thread should be started </value>
        public bool ThreadedListener
        {
            get
            {
                return threadedListener;
            }

            set
            {
                threadedListener = value;
            }
        }

        /// <summary>
        /// Defines the address of mGain2 server.
        /// </summary> 
        /// <value> 
        /// Address of mGain2 server.
        /// </value> 
        /// <remarks>
        /// Setting this property inits the service ports with URLs.
        /// A '/' is appended if the value doesn't end with one.
        /// </remarks>
        /// <exception cref="T:System.ArgumentException"> if value is null or empty
        /// </exception> 
        public System.String ServerURL
        {
            get
            {
                return serverURL;
            }

            set
            {
                if (value == null || value.Trim().Length == 0)
                {
                    throw new System.ArgumentException("ServerURL can't be null or empty.");
                }
                if (!value.EndsWith("/"))
                {
                    serverURL = value + "/"; // always add '/' at the end of URL
                }
                else
                {
                    serverURL = value;
                }
                // Must come after serverURL is assigned, because subclasses read it here.
                initPortsURLs();
            }

        }

        /// <summary>
        /// Sets the password to send to mGate2 server for authentication.
        /// </summary>
        /// <value> Password to send to mGate2 server for authentication.</value>
        /// <exception cref="T:System.ArgumentNullException"> if password is null.</exception>
        public System.String Password
        {
            get
            {
                return password;
            }

            set
            {
                // An empty password is accepted; only null is rejected.
                if (value == null) throw new System.ArgumentNullException("Password must be set but is null.");

                password = value;
            }

        }

        /// <summary>
        /// Sets the username to send to mGate2 server for authentication.
        /// </summary>
        /// <value> Username to send to mGate2 server for authentication.</value>
        /// <exception cref="T:System.ArgumentNullException"> if username is null.</exception>
        public System.String Username
        {
            get
            {
                return username;
            }

            set
            {
                if (value == null) throw new System.ArgumentNullException("Username must be set but is null.");

                username = value;
            }

        }

        /// <summary>
        /// With threading on, the listener runs on a new thread and exceptions it throws are not
        /// seen by the caller. With threading off, it runs inline and blocks the caller.
        /// </summary>
        protected void runListener(ThreadStart runnable)
        {
            if (ThreadedListener)
            {
                new Thread(runnable).Start();
                return;
            }
            runnable.Invoke();
        }


        /// <summary>
        /// Rejects null or empty, but unlike destinations a whitespace-only originator passes.
        /// </summary>
        protected void validateOriginatorAddresses(System.String orig)
        {
            if (orig == null || orig.Length == 0)
            {
                throw new System.ArgumentException("Originator Address must be set but is null or empty.");
            }
        }

        protected void validateDestinationAddresses(System.String[] dest)
        {
            if (dest == null || dest.Length == 0)
            {
                throw new System.ArgumentException("Destination Addresses must be set and have at least one value but are null or empty.");
            }
            // Every entry is checked, so one blank address rejects the whole send.
            for (int i = 0; i < dest.Length; i++)
            {
                if (dest[i] == null || dest[i].Trim().Length == 0)
                {
                    throw new System.ArgumentException("Destination Address must be set but is null or empty.");
                }
            }
        }

        /// <summary>
        /// Only null is rejected; empty strings pass.
        /// </summary>
        protected void validateCredentials(System.String username, System.String password)
        {
            if (username == null)
            {
                throw new System.ArgumentNullException("Username must be set but is null.");
            }
            if (password == null)
            {
                throw new System.ArgumentNullException("Password must be set but is null.");
            }
        }

        /// <summary>
        /// Null becomes an empty string; any other value is returned as is.
        /// </summary>
        protected System.String optional(System.String value)
        {
            if (value == null)
            {
                return OPTIONAL_STRING_VALUE;
            }
            return value;
        }

    }
}
