/*
 * Defines serializable containers for email entries, each an address with a Sending flag, gathered
 * in a list that Unity serialization can store.
 */
using MailChimp;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MailChimp
{
    [System.Serializable]
    public class MailChimpInfoEntity
    {
        public string Email;

        public bool Sending;
    }

    [System.Serializable]
    public class MailChimpInfo
    {
        public List<MailChimpInfoEntity> Emails;
    }
}
