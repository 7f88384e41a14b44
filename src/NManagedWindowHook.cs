/*
 * Wraps a native holder built in 64 bytes from a form's window handle, and releases that memory if
 * building it throws.
 */
using System;
using System.Windows.Forms;

public unsafe partial class NManagedWindowHook : IDisposable
{
    protected Quasarex.Window.NeManagedWindowHolder* _holder;

    public NManagedWindowHook(Form form)
    {
        Quasarex.Window.NeManagedWindowHolder* memory = (Quasarex.Window.NeManagedWindowHolder*)Module1.@new(64u);
        Quasarex.Window.NeManagedWindowHolder* holder = null;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                holder = Module1.rb(memory, form.Handle.ToInt32());
            }
            constructed = true;
        }
        finally
        {
            // Only reached with constructed false when an exception escaped the try.
            if (!constructed)
            {
                Module1.delete((void*)memory);
            }
        }
        // Stays null when the allocation returned null.
        _holder = holder;
    }

    public void Dispose()
    {
        Dispose(true);
        // Skips the finalizer once Dispose has run.
        GC.SuppressFinalize(this);
    }
}
