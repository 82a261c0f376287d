/*
 * Defines the exception types used when a module fails to load, including one that reports a
 * primary and a nested failure together. It also defines a process-wide stack of event handlers
 * that runs when the application domain unloads or the process exits, and a value struct whose
 * copy and destroy operations forward to native routines. ModuleUninitializer is created once by
 * its static constructor. Handlers are pushed through AddHandler and later invoked under the same
 * lock that guards the pushes.
 */
using System;
using System.Threading;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Collections;
using System.Runtime.Serialization;
using System.Security;

namespace CrtImplementationDetails
{
	[Serializable]
	internal class Exception : System.Exception
	{
		protected Exception(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public Exception(string message, System.Exception innerException)
			: base(message, innerException)
		{
		}

		public Exception(string message)
			: base(message)
		{
		}
	}
	[Serializable]
	internal class ModuleLoadException : System.Exception
	{
		public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

		protected ModuleLoadException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public ModuleLoadException(string message, System.Exception innerException)
			: base(message, innerException)
		{
		}

		public ModuleLoadException(string message)
			: base(message)
		{
		}
	}
	[Serializable]
	internal class ModuleLoadExceptionHandlerException : ModuleLoadException
	{
		/// <summary>
		/// Arguments in order: the exception's type, its message, the primary (inner) exception
		/// text and the nested exception text; ToString fills all four.
		/// </summary>
		private const string formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";

		private System.Exception nestedException;

		public System.Exception NestedException
		{
			get
			{
				return nestedException;
			}
			set
			{
				nestedException = value;
			}
		}

		protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Reads back the entry that GetObjectData writes under the same key, so the two key
			// strings must stay identical.
			string name = "NestedException";
			Type typeFromHandle = typeof(System.Exception);
			NestedException = (System.Exception)info.GetValue(name, typeFromHandle);
			GC.KeepAlive(this);
		}

		public ModuleLoadExceptionHandlerException(string message, System.Exception innerException, System.Exception nestedException)
			: base(message, innerException)
		{
			NestedException = nestedException;
		}

		public override string ToString()
		{
			// A missing inner or nested exception becomes an empty string, so that section prints
			// empty between its start and end markers rather than failing.
			string innerExceptionText = ((InnerException != null) ? InnerException.ToString() : string.Empty);
			string nestedExceptionText = ((NestedException != null) ? NestedException.ToString() : string.Empty);
			object[] array = new object[4];
			Type type = GetType();
			array[0] = type;
			string messageArg = ((Message != null) ? Message : string.Empty);
			array[1] = messageArg;
			string innerExceptionArg = ((innerExceptionText != null) ? innerExceptionText : string.Empty);
			array[2] = innerExceptionArg;
			string nestedExceptionArg = ((nestedExceptionText != null) ? nestedExceptionText : string.Empty);
			array[3] = nestedExceptionArg;
			string result = string.Format(formatString, array);
			GC.KeepAlive(this);
			return result;
		}

		[SecurityCritical]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			System.Exception nestedException = NestedException;
			Type typeFromHandle = typeof(System.Exception);
			// Stored under the key the protected constructor reads, which makes the nested
			// exception survive a serialization round trip.
			info.AddValue("NestedException", nestedException, typeFromHandle);
			GC.KeepAlive(this);
		}
	}
	/// <summary>
	/// The stack holds EventHandler delegates. Enumerating a Stack yields the most recently pushed
	/// item first, so handlers run in reverse order of registration. Nothing is popped, so the
	/// handlers remain after a run.
	/// </summary>
	internal class ModuleUninitializer : Stack
	{
		/// <summary>
		/// Shared by AddHandler and SingletonDomainUnload, so a push cannot interleave with the
		/// enumeration during unload.
		/// </summary>
		private static object @lock;

		internal static ModuleUninitializer _ModuleUninitializer;

		[SecuritySafeCritical]
		internal void AddHandler(EventHandler handler)
		{
			bool lockTaken = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				RuntimeHelpers.PrepareConstrainedRegions();
				// Because lockTaken is passed by reference, the finally block releases the monitor
				// only if Enter actually acquired it.
				Monitor.Enter(@lock, ref lockTaken);
				// Prepares the delegate ahead of time, so it can later be invoked inside the
				// constrained region of SingletonDomainUnload.
				RuntimeHelpers.PrepareDelegate(handler);
				Push(handler);
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(@lock);
				}
			}
		}

		[SecurityCritical]
		static ModuleUninitializer()
		{
			// The lock is created before the instance, so it exists before any handler can be
			// added.
			@lock = new object();
			_ModuleUninitializer = new ModuleUninitializer();
		}

		[SecuritySafeCritical]
		private ModuleUninitializer()
		{
			// One delegate is subscribed to both events, so either event runs every handler
			// currently on the stack.
			EventHandler value = SingletonDomainUnload;
			AppDomain.CurrentDomain.DomainUnload += value;
			AppDomain.CurrentDomain.ProcessExit += value;
		}

		[PrePrepareMethod]
		[SecurityCritical]
		private void SingletonDomainUnload(object source, EventArgs arguments)
		{
			bool lockTaken = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				RuntimeHelpers.PrepareConstrainedRegions();
				Monitor.Enter(@lock, ref lockTaken);
				IEnumerator enumerator = GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						((EventHandler)enumerator.Current).Invoke(source, arguments);
					}
				}
				finally
				{
					// Disposes the enumerator when it supports IDisposable, matching what a
					// foreach loop would do.
					IDisposable disposable = enumerator as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(@lock);
				}
			}
		}
	}
	[Serializable]
	internal class OpenMPWithMultipleAppdomainsException : System.Exception
	{
		protected OpenMPWithMultipleAppdomainsException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public OpenMPWithMultipleAppdomainsException()
		{
		}
	}
}

namespace std
{
	/// <summary>
	/// The layout declares 16 bytes while only one 8-byte field is visible. The remaining bytes are
	/// padding set by the Size attribute, and the contents are handled only by the native routines.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct exception_ptr
	{
		private long value;

		[SpecialName]
		public static unsafe void AssignFrom(exception_ptr* target, exception_ptr* source)
		{
			// A null target makes the call do nothing. The source is passed on without a check.
			if (target != null)
			{
				global::OcaNative.Module1.__ExceptionPtrCopy((void*)target, (void*)source);
			}
		}

		[SpecialName]
		public static unsafe void DestroyValue(exception_ptr* target)
		{
			global::OcaNative.Module1.__ExceptionPtrDestroy((void*)target);
		}
	}
}
