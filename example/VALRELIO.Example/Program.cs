/*
 * Sets the business config directory, runs the metadata engine's startup listener on a scheduler
 * that records every task queued to it, waits until no new tasks appear, then prints every root
 * metadata object grouped by object type. The startup work must finish before
 * MetadataEngineFactory.Engine is read, because that property is null until
 * MetadataEngineFactory.Init has run. The output is one line per object type, followed by that
 * type's full names indented by two spaces.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using VALRELIO.Runtime.Config;
using VALRELIO.Runtime.Core;
using VALRELIO.Runtime.Metadata;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Model;

namespace VALRELIO.Example
{
    /// <summary>
    /// 示例宿主：像应用服务器一样启动元数据引擎，并按类型列出引擎中的根元数据对象
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // Assigned before startup runs, so the startup work already sees the BizConfig folder
            // under the program directory.
            VALRELIOConfigurationManager.BizConfigDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BizConfig");

            // OnStart以Task.Factory.StartNew启动后台任务，它们排在当前的任务调度器上：在记录任务的调度器上启动，再等待全部任务
            RecordingTaskScheduler scheduler = new RecordingTaskScheduler();
            Task.Factory.StartNew(() => new MetadataEngineStartupListener().OnStart(new RuntimeEventArgs()),
                CancellationToken.None, TaskCreationOptions.None, scheduler);
            // Returns only when a pass finds no tasks beyond those already waited on; if a task
            // faulted, Task.WaitAll inside it throws AggregateException here.
            scheduler.WaitAll();

            // SortedDictionary orders the enum keys by their underlying values, so groups print in
            // value order, not in the order they were visited.
            SortedDictionary<RootObjectType, List<string>> fullNames = new SortedDictionary<RootObjectType, List<string>>();
            // RootObjectType.Any makes the engine visit every object in its container; cancel is
            // never set, so the visit always runs to the end.
            MetadataEngineFactory.Engine.VisitObjects((IRootMetadataObject rootObject, ref bool cancel) =>
            {
                List<string> names;
                // The first object of a type creates that type's list.
                if (!fullNames.TryGetValue(rootObject.ObjectType, out names))
                {
                    fullNames[rootObject.ObjectType] = names = new List<string>();
                }
                names.Add(rootObject.FullName);
            }, RootObjectType.Any);

            foreach (KeyValuePair<RootObjectType, List<string>> pair in fullNames)
            {
                Console.WriteLine(pair.Key);
                // An ordinal sort does not depend on the current culture; for example, upper-case
                // names sort before lower-case ones.
                foreach (string fullName in pair.Value.OrderBy(n => n, StringComparer.Ordinal))
                {
                    Console.WriteLine("  " + fullName);
                }
            }
        }

        /// <summary>
        /// 记录排入其中的任务的调度器，任务在线程池中执行
        /// </summary>
        private class RecordingTaskScheduler : TaskScheduler
        {
            /// <summary>
            /// Holds every task ever queued and never removes one; WaitAll detects new tasks by
            /// this list getting longer.
            /// </summary>
            private readonly List<Task> tasks = new List<Task>();

            /// <summary>
            /// 等待所有排入的任务（包括任务执行中又排入的任务）完成
            /// </summary>
            public void WaitAll()
            {
                // Worked pass: the snapshot starts empty. If the first pass sees only the startup
                // task (1), it waits on it. If that task queued two more, the next pass sees 3 ≠ 1
                // and waits on all three. A third pass sees 3 again and returns. With nothing
                // queued, the first pass sees 0 = 0 and returns at once.
                Task[] waited = new Task[0];
                while (true)
                {
                    Task[] queued = this.GetScheduledTasks().ToArray();
                    if (queued.Length == waited.Length)
                    {
                        return;
                    }
                    Task.WaitAll(queued);
                    waited = queued;
                }
            }

            protected override void QueueTask(Task task)
            {
                lock (this.tasks)
                {
                    this.tasks.Add(task);
                }
                // Each task runs on a thread-pool thread; TryExecuteTask runs it with this
                // scheduler as TaskScheduler.Current.
                ThreadPool.QueueUserWorkItem(_ => this.TryExecuteTask(task));
            }

            protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
            {
                // Refusing inline execution keeps every task on the thread pool, even when WaitAll
                // blocks on a task that has not started yet.
                return false;
            }

            protected override IEnumerable<Task> GetScheduledTasks()
            {
                lock (this.tasks)
                {
                    // Returns a copy, so WaitAll can wait on it while other threads keep adding
                    // tasks.
                    return this.tasks.ToArray();
                }
            }
        }
    }
}
