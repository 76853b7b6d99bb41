/*
 * Combo tag view: on top of pairing-tag handling, it accepts data that holds both a pairing tag
 * and a personnel record.
 */
using System;
using Elronex.Device.G1.TagWriter.Messages;
using ELRONEX.BluetoothPairingTag;
using ELRONEX.PersonnelTag;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag
{
    public interface IComboTagViewModel : IBluetooothAudioPairingTagViewModel
    {
        void FoundData(Tuple<PairingTag, Personnel> tagData);
    }
}
