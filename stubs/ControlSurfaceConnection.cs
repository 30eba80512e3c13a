// Stands in for Zalbevan Desktop's plug-in API: the link to the editor's control-surface bridge.
// The host stand-in raises its events; each request is answered with the reply set for the longest
// prefix that the message starts with, else "" (the editor's answers are input, never made up here).
namespace Zalbevan
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class ControlSurfaceConnection
    {
        private readonly Dictionary<String, String> replies = new Dictionary<String, String>();

        public event EventHandler Connected;

        public event EventHandler Disconnected;

        public event EventHandler<ControlSurfaceEventArgs> EventReceived;

        public Boolean IsConnected { get; private set; }

        /// <summary>
        /// Every message sent to the editor, in order.
        /// </summary>
        public List<String> Messages { get; } = new List<String>();

        public void Connect()
        {
            this.IsConnected = true;
            this.Connected?.Invoke(this, EventArgs.Empty);
        }

        public void Disconnect()
        {
            this.IsConnected = false;
            this.Disconnected?.Invoke(this, EventArgs.Empty);
        }

        public void Receive(String message) => this.EventReceived?.Invoke(this, new ControlSurfaceEventArgs(message));

        public void SetReply(String requestPrefix, String answer)
        {
            lock (this.replies)
            {
                this.replies[requestPrefix] = answer;
            }
        }

        public void Send(String message)
        {
            lock (this.Messages)
            {
                this.Messages.Add(message);
            }
            Console.WriteLine($"-> {message}");
        }

        public String SendAndReceive(String message)
        {
            this.Send(message);
            String answer;
            lock (this.replies)
            {
                answer = this.replies.Where(reply => message.StartsWith(reply.Key, StringComparison.Ordinal)).OrderByDescending(reply => reply.Key.Length).Select(reply => reply.Value).FirstOrDefault() ?? "";
            }
            Console.WriteLine($"<- {answer}");
            return answer;
        }
    }

    public class ControlSurfaceEventArgs : EventArgs
    {
        public ControlSurfaceEventArgs(String message) => this.Message = message;

        public String Message { get; }
    }
}
