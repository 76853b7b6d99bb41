/*
 * Represents one link to a remote peer node over a service bus. It runs a two-way id handshake,
 * then relays raw messages between the bus and the owning node. The constructor subscribes the
 * handlers and activates the bus, so handshake and message traffic can arrive right away. A client
 * calls Authenticate. The remote item, starting in New, accepts, answers with its own
 * authenticate, and each side then reaches Connected and registers itself with the node through
 * AddItem. State changes are taken under a lock on _lockObject. Close ends the link, reports the
 * lost node if it was connected, and disposes the bus asynchronously.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elronex.AlphaService.Messages;
using Elronex.ServiceBus;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.AlphaService.Messages.Internal;


namespace Elronex.AlphaService.Networking.Peer
{
	public class PeerItem : IPeerItem
	{
		private static readonly NLog.Logger Logger = NLogManager.GetLogger(typeof(PeerItem));

		/// <summary>
		/// Guards reads of _state and _isClient and the whole Close sequence; Monitor locks are
		/// re-entrant, so Close can read and set State while already holding this lock.
		/// </summary>
		private readonly object _lockObject = new object();

		private IServiceBus _serviceBus;

		private IPeerNode _node;

		private PeerItemState _state;

		/// <summary>
		/// True on the side that started the handshake through Authenticate(). It decides which
		/// side finishes on an accept and which side may take relayed messages while still
		/// Authenticating.
		/// </summary>
		private bool _isClient;

		private readonly IPeerNaming _naming;


		/// <summary>
		/// id may be null for an incoming link; the handshake handler then takes it from the
		/// remote's authenticate message.
		/// </summary>
		public PeerItem(string id, IServiceBus serviceBus, IPeerNode node, IPeerNaming naming)
		{
			Logger.Trace("{0}: Creating", id);

			_naming = naming;

			Id = id;
			_node = node;
			_serviceBus = serviceBus;

			_serviceBus
				.Subscribe<PeerAuthenticate>(HandleAuthenticateMessage)
				.Subscribe<PeerAuthAccept>(HandleAuthAcceptMessage)
				.Subscribe<PeerAuthReject>(HandleAuthRejectMessage)
				.Subscribe<RawMessage>(HandleRawMessage);

			_serviceBus.IsActive = true;
		}

		~PeerItem()
		{
			Logger.Trace("{0}: Finalizing", Id);
		}


		public string Id { get; private set; }

		/// <summary>
		/// The setter writes under the lock and logs only real transitions; assigning the current
		/// value changes nothing.
		/// </summary>
		public PeerItemState State
		{
			get
			{
				lock (_lockObject) return _state;
			}
			private set
			{
				lock (_lockObject)
				{
					if (_state != value)
					{
						Logger.Trace("{0}: changing state: {1} -> {2}", Id, _state, value);
						_state = value;
					}
				}
			}
		}

		public bool IsClient
		{
			get
			{
				lock (_lockObject) return _isClient;
			}
		}


		/// <summary>
		/// Close runs while _node is still set, so a connected link can still report itself lost;
		/// after this the item can no longer reach its node.
		/// </summary>
		public void Dispose()
		{
			Logger.Trace("{0}: Disposing", Id);

			Close();
			_node = null;
		}

		public void Authenticate()
		{
			Authenticate(false);
		}

		/// <summary>
		/// In any state other than Connected, including the whole handshake, the message is dropped
		/// without notice.
		/// </summary>
		public void Send(object message)
		{
			if (State == PeerItemState.Connected)
			{
				Logger.Trace(() => $"{Id}: {_node.Id} -> {Id} (sending message '{message}')");
				_serviceBus.Send(message);
			}
		}


		/// <summary>
		/// isResponse is true when answering an incoming authenticate, which marks this side as the
		/// non-client; the message carries this node's own id for the remote to check.
		/// </summary>
		private void Authenticate(bool isResponse)
		{
			_isClient = !isResponse;

			Logger.Trace("{0}: Authenticating", Id);

			State = PeerItemState.Authenticating;
			_serviceBus.Send(new PeerAuthenticate { id = _node.Id });
		}

		private void Close()
		{
			lock (_lockObject)
			{
				Logger.Trace("{0}: Closing", Id);

				// This check must run before State becomes Disconnected below; in the reverse
				// order the lost node would never be reported.
				if (State == PeerItemState.Connected && _node != null)
				{
					_node.InternalSend(new MessageNetworkingNodeLost { Id = Id });
				}

				State = PeerItemState.Disconnected;

				if (_serviceBus != null)
				{
					_serviceBus.IsActive = false;

					Invoke.Async(() =>
					{
						// imeadiately sync disposing can cause problems while
						// calling _serviceBus.Dispose from an eventhandler
						TypeExtensions.SafeDispose(ref _serviceBus);
					});
				}
			}
		}

		/// <summary>
		/// New means an incoming connection, where the remote node speaks first and this item
		/// answers with its own authenticate. Authenticating means this side has already sent its
		/// authenticate. Any other state closes the link.
		/// </summary>
		private void HandleAuthenticateMessage(IMessageArgs args, PeerAuthenticate msg)
		{
			// State.New -> is incoming connection (did not send 'authenticate' message before)
			// PeerItemState.Authenticating -> already connected while sending 'authenticate' to remote node 
			if (State != PeerItemState.New && State != PeerItemState.Authenticating)
			{
				Logger.Warn("{0}: Authentication message received while in wrong state ({1}) -> Closing", Id, State);

				Close();
			}

			// check should only be relevant for external (received) peers
			else if (String.IsNullOrWhiteSpace(msg.id) || _node.Id.Equals(msg.id))
			{
				// An empty id, or this node's own id (a link back to itself), is refused.
				Logger.Warn("{0}: Authentication rejected (invalid id received: {1}) -> Closing", Id, msg.id);

				// The reject is replied before Close deactivates the bus, so it can still go out.
				_serviceBus.Reply(new PeerAuthReject());

				Close();
			}

			else if (Id != null && Id != msg.id)
			{
				// A link created with a known id only accepts a remote that claims exactly that
				// id.
				Logger.Warn("{0}: Authentication rejected (received id not matching: received:{1} / expected:{2}) -> Closing", Id, msg.id, Id);

				_serviceBus.Reply(new PeerAuthReject());

				Close();
			}
			else if (Id == null && _node.Items.ContainsKey(msg.id) && _node.Items[msg.id].State != PeerItemState.Disconnected)
			{
				// Id is still null for an incoming link, so the claimed id is refused if the node
				// already holds an item under it that is not Disconnected; this keeps a second
				// live link under the same id out.
				Logger.Warn("{0}: Authentication rejected (received id ({1}) already registered -> Closing", Id, msg.id);

				_serviceBus.Reply(new PeerAuthReject());

				Close();
			}
			else
			{
				// name accepted -> send 'authentication accepted'
				_serviceBus.Reply(new PeerAuthAccept());

				// New means this side has not authenticated yet: it accepts, sends its own
				// authenticate and waits for the remote's accept. Otherwise this side already sent
				// its authenticate, and the remote's arrival completes the handshake here.
				if (State == PeerItemState.New)
				{
					if (Id == null)
						Id = msg.id;

					Logger.Debug("{0}: Authentication accepted -> Sending own authentication", Id);

					Authenticate(true);
				}
				else
				{
					if (Id == null)
						Id = msg.id;

					Logger.Debug("{0}: Authentication accepted ({1})", Id, msg.id);

					State = PeerItemState.Connected;

					_node.AddItem(this);
				}
			}
		}

		private void HandleAuthAcceptMessage(IMessageArgs args, PeerAuthAccept msg)
		{
			// Only the non-client finishes on an accept. The client finishes when the remote's
			// authenticate arrives, so any accept it receives is ignored.
			if (!_isClient)
			{
				if (State != PeerItemState.Authenticating)
				{
					Logger.Warn("{0}: 'authentication accepted' received while in wrong state ({1}) -> Closing", Id, State);

					Close();

					return;
				}

				Logger.Debug("{0}: Received 'authentication accepted'", Id);

				State = PeerItemState.Connected;

				_node.AddItem(this);
			}
		}

		private void HandleAuthRejectMessage(IMessageArgs args, PeerAuthReject msg)
		{
			Logger.Debug("{0}: Received 'authentication rejected' -> Closing", Id);

			Close();
		}

		/// <summary>
		/// Entry point for every relayed message. Messages arriving before the remote's id was
		/// accepted are dropped: the accepting side accepts it before it sends its own authenticate,
		/// and a high-priority message can overtake the remote's accept in the queue. The known-id
		/// check then runs so a message reaching this node over several paths is handled once, and
		/// an own echo is dropped before any routing happens.
		/// </summary>
		private void HandleRawMessage(IMessageArgs args, RawMessage message)
		{
			// Example: a non-client item in Authenticating passes this check; a client in
			// Authenticating, or any item in New or Disconnected, does not.
			if (State != PeerItemState.Connected && (State != PeerItemState.Authenticating || _isClient))
			{
				Logger.Warn("{0}: Message '{1}' dropped (id={2}): link not connected ({3})", Id, message.MessageType, message.Id, State);

				return;
			}

			// processing only relevant if message was not processed yet
			if (_node.TryAddKnownMessageId(message.Id) == false)
			{
				Logger.Trace("{0}: Message '{1}' dropped: Id ({2}) already received", Id, message.MessageType, message.Id);

				return;
			}

			// always ignore own signal (sent by other peers)
			if (_node.Id.Equals(message.Source) || _node.Id.Equals(message.Sender))
			{
				Logger.Trace("{0}: Message '{1}' dropped (id={2}): sender/source equals this peer node", Id, message.MessageType, message.Id);

				return;
			}


			// An empty or whitespace receiver marks a broadcast, which is both forwarded to the
			// other links and delivered locally.
			if (String.IsNullOrWhiteSpace(message.Receiver))
			{
				Logger.Trace("{0}: Message '{1}' (Id: {2}) is broadcast -> processing", Id, message.MessageType, message.Id);

				ProcessMessagesBroadcast(message);

				return;
			}

			// The checks run in order: local delivery comes before forwarding to a known item, and
			// a receiver that matches neither falls through to flooding all other links.
			if (IsReceiverThisPeerNode(message.Receiver))
			{
				Logger.Trace("{0}: Message '{1}' (Id: {2}) is for this node -> processing", Id, message.MessageType, message.Id);

				ProcessMessagePrivate(message);

				return;
			}

			if (IsReceiverKnownPeerNode(message.Receiver))
			{
				Logger.Trace("{0}: Message '{1}' (Id: {2}) is for registered node ({3}) -> pass through", Id, message.MessageType, message.Id, message.Receiver);

				ProcessMessagePassThroughDirected(message);

				return;
			}

			Logger.Trace("{0}: Message '{1}' (Id: {2}) is for unknown node ({3}) -> broadcasting to all nodes", Id, message.MessageType, message.Id, message.Receiver);

			ProcessMessagePassThroughBroadcast(message);
		}

		/// <summary>
		/// Forwarding runs first and sets message.Sender to this node's id; local delivery reads
		/// Source, not Sender.
		/// </summary>
		private void ProcessMessagesBroadcast(RawMessage message)
		{
			ProcessMessagePassThroughBroadcast(message);
			ProcessMessagePrivate(message);
		}

		private void ProcessMessagePrivate(RawMessage message)
		{
			try
			{
				// Reduces the receiver to a bare endpoint name for local dispatch: "nodeA.[svc]"
				// splits into "nodeA" and "[svc]" and becomes "svc", and "[svc]" alone also
				// becomes "svc"; a receiver with no endpoint mark passes unchanged.
				string receiver = message.Receiver;

				if (receiver != null)
				{
					List<string> parts = _naming.SplitNames(receiver).ToList();

					if (_naming.IsEndpoint(parts[0]))
						receiver = _naming.FromEndpoint(parts[0]);

					if (parts.Count > 1 && _naming.IsEndpoint(parts[1]))
						receiver = _naming.FromEndpoint(parts[1]);
				}


				// deserialize packed payload of incoming message
				if (Serializer.Instance.TryDeserializePayload(message, out object payload) == false)
				{
					Logger.Debug("{0}: Message dropped (Id={1} / Source={2}): unknown payload '{3}'", Id, message.Id, message.Source, message.MessageType);

					return;
				}

				// just for debugging purpose
				if (Logger.IsTraceEnabled && (payload is PeerPing ping))
					Logger.Trace("{0}: Received 'alive ping' from {1}", Id, ping.node_id);

				// re-dispatch incoming local message in node (targeted to one endpoint)
				var queueItem = new MessageQueueItem
				{
					TimestampUtc = message.TimestampUtc,
					Message = payload,
					SourceEndpoint = message.Source,
					ReceiverEndpoint = receiver,
					Priority = message.Priority
				};

				// If the message id does not parse as a GUID, queueItem.Id keeps its default
				// value.
				var id = message.Id;

				if (Guid.TryParse(id, out Guid guid))
					queueItem.Id = guid;


				_node.InternalSend(queueItem);
			}
			catch (Exception ex)
			{
				// Any failure is logged and swallowed here, so the handler returns normally and
				// the message is dropped.
				Logger.FatalException($"{Id}: Unable to process message (Id={message.Id} / Source={message.Source}): failed deserializing payload '{message.MessageType}' (error: {ex})", ex);
			}
		}

		private void ProcessMessagePassThroughDirected(RawMessage message)
		{
			message.Sender = _node.Id;

			// Routes by the first name segment: "nodeB.[svc]" goes out through the item stored
			// under "nodeB", whose Send drops it unless that link is Connected.
			_node.Items[_naming.SplitNames(message.Receiver).First()].Send(message);
		}

		private void ProcessMessagePassThroughBroadcast(RawMessage message)
		{
			// The source's first segment is read before Sender is overwritten. Forwarding then
			// skips this item, any item keyed by this node's own id (the value Sender now holds)
			// and the item of the origin node; e.g. Source "nodeA.[svc]" excludes the item under
			// "nodeA".
			string source = string.IsNullOrWhiteSpace(message.Source) ? null : _naming.SplitNames(message.Source).First();
			message.Sender = _node.Id;

			foreach (var peerItem in _node.Items.Where(peerItem =>
				!ReferenceEquals(peerItem.Value, this) &&
				!Equals(peerItem.Key, message.Sender) &&
				!Equals(peerItem.Key, source)))
			{
				peerItem.Value.Send(message);
			}
		}

		private bool IsReceiverThisPeerNode(string receiver)
		{
			if (string.IsNullOrWhiteSpace(receiver))
				return false;

			var names = _naming.SplitNames(receiver).ToList();

			// True when the first segment is this node's id or is itself an endpoint mark, e.g.
			// "[svc]", or "me.[svc]" when this node is "me"; "other.[svc]" fails here.
			if (names[0].Equals(_node.Id) || _naming.IsEndpoint(names[0]))
				return true;

			if (names.Count > 1 && names[0].Equals(_node.Id) && _naming.IsEndpoint(names[1]))
				return true;

			return false;
		}

		private bool IsReceiverKnownPeerNode(string receiver)
		{
			if (string.IsNullOrWhiteSpace(receiver))
				return false;

			// Only the first segment is looked up, so "nodeB.[svc]" counts as known once an item
			// is registered as "nodeB".
			var name = _naming.SplitNames(receiver).First();

			return _node.Items.ContainsKey(name);
		}
	}
}
