// Stand-in for Unity.Collections (NativeArray over a managed array), Unity.Jobs (IJob run when scheduled)
// and Unity.Burst (the attribute only) (the engine's job system is not rebuilt here).
using System;
using System.Collections;
using System.Collections.Generic;

namespace Unity.Collections
{
    public enum Allocator { Invalid, None, Temp, TempJob, Persistent }
    public enum NativeArrayOptions { UninitializedMemory, ClearMemory }

    /// <summary>Marks a job field as only read.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter)]
    public sealed class ReadOnlyAttribute : Attribute { }

    /// <summary>Marks a job field as only written.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class WriteOnlyAttribute : Attribute { }

    /// <summary>A fixed-length array; copies of the struct share the same storage, as Unity's do.</summary>
    public struct NativeArray<T> : IDisposable, IEnumerable<T> where T : struct
    {
        private T[] _data;

        public NativeArray(int length, Allocator allocator, NativeArrayOptions options = NativeArrayOptions.ClearMemory)
        {
            if (length < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(length));
            }
            _data = new T[length];
        }

        public NativeArray(T[] array, Allocator allocator)
        {
            _data = (T[])(array ?? throw new ArgumentNullException(nameof(array))).Clone();
        }

        public bool IsCreated => _data != null;
        public int Length => Data.Length;

        public T this[int index]
        {
            get => Data[index];
            set => Data[index] = value;
        }

        private T[] Data => _data ?? throw new ObjectDisposedException("NativeArray", "The NativeArray has been deallocated.");

        public T[] ToArray() => (T[])Data.Clone();
        public void CopyFrom(NativeArray<T> array) => Array.Copy(array.Data, Data, Length);
        public void CopyTo(T[] array) => Array.Copy(Data, array, Length);

        public void Dispose()
        {
            if (_data == null)
            {
                throw new ObjectDisposedException("NativeArray", "The NativeArray has been deallocated.");
            }
            _data = null;
        }

        public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)Data).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace Unity.Jobs
{
    /// <summary>A job run on a worker (here: run when scheduled).</summary>
    public interface IJob
    {
        void Execute();
    }

    /// <summary>Handle of a scheduled job; the job has already run.</summary>
    public struct JobHandle
    {
        public bool IsCompleted => true;
        public void Complete() { }
    }

    /// <summary>Scheduling of IJob structs.</summary>
    public static class IJobExtensions
    {
        /// <summary>Runs the job now (its NativeArrays share storage with the caller's) and gives a completed handle.</summary>
        public static JobHandle Schedule<T>(this T jobData, JobHandle dependsOn = default) where T : struct, IJob
        {
            jobData.Execute();
            return default;
        }
    }
}

namespace Unity.Burst
{
    /// <summary>Marks code for the Burst compiler (no effect here).</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Assembly)]
    public sealed class BurstCompileAttribute : Attribute { }
}
