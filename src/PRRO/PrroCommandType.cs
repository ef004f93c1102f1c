// тут визначено всі типи транзакції що пов'язани з принтером. 
// можна передвати сюди переліік в стрінгах.
using System;

namespace ValdaLor.Clients.PRRO
{
    [SerializableAttribute]
    public enum PrroCommandType
    {
        ServiceCash = 0, OpenShift = 1, SendZReport = 2,
        SellCash = 3, VoidCash = 4
    }
}
