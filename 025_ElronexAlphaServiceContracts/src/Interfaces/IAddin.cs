/*
 * Contracts for disposable add-ins; checking add-ins also expose a start check, Stop, an IsStarted
 * state and a CheckAttribute.
 */
using Elronex.AlphaService.Messages;
using System;

namespace Elronex.AlphaService.Contracts.Interfaces
{
    public interface IAddin : IDisposable
    {
        void Initialize();
        void Start();
    }

    public interface ICheckingAddin : IAddin, IDisposable
    {
        bool CheckForStart();
        void Stop();
        TagWriterActivate CheckAttribute { get; }
        bool IsStarted { get; }
    }
}
