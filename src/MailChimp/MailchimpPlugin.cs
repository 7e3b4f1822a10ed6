/*
 * Subscribes email addresses by sending a JSON request through the base negotiator. Each pending
 * request is paired with its callback in m_Callbacks. Addresses are kept as a JSON list in
 * PlayerPrefs: AddEmail adds an address if it is not already there, and Start resends every saved
 * address with no callback. A reply parses the result, removes the address from the list and
 * reports whether the status was "subscribed". A failed request reports false and leaves the
 * address saved for the next Start.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

namespace MailChimp
{
    /// <summary>
    /// Subscribes addresses to the mail list. Each address stays in the saved MailChimpInfo list
    /// until the server has answered, and unanswered ones are sent again at Start. The callback
    /// gets true when the reply says subscribed, false otherwise.
    /// </summary>
    public class MailchimpPlugin : UniversalServerNegotiator
    {
        public string m_SubscribeUrl = "https://mail.example/subscribe";
        public string m_ApiKey;

        const string PrefsKey = "MailChimpInfo";
        Dictionary<ServerRequest, Action<bool>> m_Callbacks = new Dictionary<ServerRequest, Action<bool>>();

        void Start()
        {
            foreach (MailChimpInfoEntity entity in Load().Emails)
            {
                Send(entity.Email, null);
            }
        }

        public bool IsEmail(string email)
        {
            return email != null && Regex.IsMatch(email, @"^[\w.+-]+@[\w-]+(\.[\w-]+)+$");
        }

        public void AddEmail(string email, Action<bool> callback)
        {
            MailChimpInfo info = Load();
            // An address that is already saved is not added again, but it is still sent with the
            // new callback.
            if (!info.Emails.Exists(e => e.Email == email))
            {
                info.Emails.Add(new MailChimpInfoEntity { Email = email, Sending = true });
                Save(info);
            }
            Send(email, callback);
        }

        void Send(string email, Action<bool> callback)
        {
            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers["Content-Type"] = "application/json";
            headers["Authorization"] = "apikey " + m_ApiKey;
            // The address is placed into the body as it is, together with the status "subscribed".
            byte[] data = Encoding.UTF8.GetBytes("{\"email_address\":\"" + email + "\",\"status\":\"subscribed\"}");
            ChimpMailRequest request = new ChimpMailRequest(m_SubscribeUrl, data, email, headers);
            // Requests are keyed by the request object itself, so the completion can find its own
            // callback. Resends from Start store a null callback.
            m_Callbacks[request] = callback;
            Request(request);
        }

        /// <summary>
        /// Any reply counts as sent, the error replies too (ChimpMailRequest.HandleError accepts them).
        /// </summary>
        protected override void CompletionSuccessfull(ServerRequest request)
        {
            ChimpMailResult result = JsonUtility.FromJson<ChimpMailResult>(Encoding.UTF8.GetString(request.GetData()));
            MailChimpInfo info = Load();
            // This removes every saved entry with the replied address, whatever the reply said.
            info.Emails.RemoveAll(e => e.Email == ((ChimpMailRequest)request).GetMail());
            Save(info);
            Finish(request, result != null && result.status == "subscribed");
        }

        protected override void CompletionFailed(ServerRequest request)
        {
            Finish(request, false);
        }

        void Finish(ServerRequest request, bool subscribed)
        {
            Action<bool> callback = m_Callbacks[request];
            // The entry is removed once it has been read, so each request's callback runs at most
            // once.
            m_Callbacks.Remove(request);
            if (callback != null)
            {
                callback(subscribed);
            }
        }

        MailChimpInfo Load()
        {
            // If the key is missing, the text is "{}". A missing or empty list is then replaced
            // with a new one below, so callers can always use Emails.
            MailChimpInfo info = JsonUtility.FromJson<MailChimpInfo>(PlayerPrefs.GetString(PrefsKey, "{}"));
            if (info.Emails == null)
            {
                info.Emails = new List<MailChimpInfoEntity>();
            }
            return info;
        }

        void Save(MailChimpInfo info)
        {
            PlayerPrefs.SetString(PrefsKey, JsonUtility.ToJson(info));
            PlayerPrefs.Save();
        }
    }
}
