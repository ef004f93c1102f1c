/*
 * Carries a collection session's unique identifier together with its incoming and outgoing
 * balances.
 */
using LibRro;
using System;

namespace ValdaLor.Clients.ClientAPI.Models
{
    public class OpenCollectSessionRequest
    {
        public Guid SessionUID { get; set; }
        public decimal OutgoingBalance { get; set; }
        public decimal IncomingBalance { get; set; }

    }
}
