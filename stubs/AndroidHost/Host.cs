// Stand-in for the Android system and its launcher: the program that users start. It creates the
// app's [Application] class, starts its MainLauncher activity on a UI thread with a
// SynchronizationContext, reads commands (one a line) and prints the screen after each.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.StandIn;
using Android.Views;
using Android.Widget;

namespace AndroidHost
{
    public sealed class Host : IDisposable
    {
        /// <summary>The UI thread's queue of posted work.</summary>
        sealed class UiContext : SynchronizationContext
        {
            public readonly BlockingCollection<(SendOrPostCallback, object)> Queue = new BlockingCollection<(SendOrPostCallback, object)>();
            public Thread Thread;
            public long LastWork = DateTime.UtcNow.Ticks;
            public override void Post(SendOrPostCallback d, object state)
            {
                // Work posted after the host has stopped is dropped, as when an app's process ends.
                try { Queue.Add((d, state)); } catch (InvalidOperationException) { }
            }
            public override void Send(SendOrPostCallback d, object state)
            {
                if (Thread.CurrentThread == this.Thread) { d(state); return; }
                Exception failed = null;
                var done = new ManualResetEventSlim();
                Post(s => { try { d(s); } catch (Exception e) { failed = e; } finally { done.Set(); } }, state);
                done.Wait();
                if (failed != null) throw failed;
            }
            public override SynchronizationContext CreateCopy() { return this; }
        }

        readonly UiContext ui = new UiContext();
        readonly StringBuilder output = new StringBuilder();
        readonly TextWriter echo;
        readonly Assembly app;
        public readonly List<Activity> Stack = new List<Activity>();

        public Host(TextWriter inEcho, string inAppAssembly = "Solnedor.And.DF719")
        {
            echo = inEcho;
            app = Assembly.Load(inAppAssembly);
            ui.Thread = new Thread(Loop) { IsBackground = true, Name = "UI" };
            ui.Thread.Start();
        }

        public Activity Current { get { return Stack.LastOrDefault(); } }

        void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(ui);
            foreach (var (d, state) in ui.Queue.GetConsumingEnumerable())
            {
                try { d(state); }
                catch (Exception e) { Write("!! " + e.GetType().Name + ": " + e.Message); }
                Interlocked.Exchange(ref ui.LastWork, DateTime.UtcNow.Ticks);
            }
        }

        void Write(string inLine)
        {
            lock (output) output.AppendLine(inLine);
        }

        /// <summary>Creates the application and its launcher activity; returns the first screen.</summary>
        public string Start()
        {
            ui.Send(_ =>
            {
                Type vl_appType = app.GetTypes().Single(t => t.GetCustomAttribute<ApplicationAttribute>() != null);
                Platform.ResourceType = app.GetType(vl_appType.Namespace + ".Resource");
                Platform.StartActivityHandler = StartActivity;
                Platform.FinishHandler = Finish;
                Platform.OpenPopup = null;
                Application vl_app = (Application)Activator.CreateInstance(vl_appType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                    new object[] { IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer }, null);
                Platform.Application = vl_app;
                vl_app.OnCreate();
                Type vl_launcher = app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
                StartActivity(vl_app, new Intent(vl_app, vl_launcher));
            }, null);
            return Flush();
        }

        void StartActivity(Context inFrom, Intent inIntent)
        {
            if (inIntent.Component == null)
            {
                Write(">> open " + inIntent.Data);
                return;
            }
            int vl_at = Stack.FindLastIndex(a => a.GetType() == inIntent.Component);
            if (inIntent.Flags.HasFlag(ActivityFlags.ClearTop) && vl_at >= 0)
            {
                Stack.RemoveRange(vl_at + 1, Stack.Count - vl_at - 1);
                return;
            }
            Activity vl_activity = (Activity)Activator.CreateInstance(inIntent.Component);
            Stack.Add(vl_activity);
            Platform.Create(vl_activity);
        }

        void Finish(Activity inActivity)
        {
            Stack.Remove(inActivity);
        }

        /// <summary>Runs one command line; returns what it printed and the screen, or null on quit.</summary>
        public string Execute(string inLine)
        {
            string[] vl_parts = inLine.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (vl_parts.Length == 0) return Flush();
            try
            {
                switch (vl_parts[0])
                {
                    case "quit": return null;
                    case "show": break;
                    case "wait": Thread.Sleep((int)(double.Parse(vl_parts[1], System.Globalization.CultureInfo.InvariantCulture) * 1000)); break;
                    case "back": ui.Send(_ => Current?.OnBackPressed(), null); break;
                    case "click": ui.Send(_ => View(vl_parts[1]).PerformClick(), null); break;
                    case "type": ui.Send(_ => ((TextView)View(vl_parts[1])).Text = vl_parts.Length > 2 ? vl_parts[2] : "", null); break;
                    case "item":
                        ui.Send(_ =>
                        {
                            ListView vl_list = (ListView)View(vl_parts[1]);
                            int vl_pos = int.Parse(vl_parts[2]);
                            if (vl_list.Adapter == null || vl_pos >= vl_list.Adapter.Count) throw new ArgumentException("no row " + vl_pos);
                            vl_list.PerformItemClick(vl_pos);
                        }, null);
                        break;
                    default: Write("?? unknown command: " + vl_parts[0]); break;
                }
            }
            catch (Exception e)
            {
                Write("!! " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException.Message : e.Message));
            }
            return Flush();
        }

        /// <summary>The view with that id name: an open popup's first, then the screen's.</summary>
        View View(string inIdName)
        {
            int vl_id = Platform.IdOf("Id", inIdName);
            View vl_view = (Platform.OpenPopup?.ContentView.FindViewById(vl_id)) ?? Current?.FindViewById(vl_id);
            if (vl_id == 0 || vl_view == null) throw new ArgumentException("no view " + inIdName);
            return vl_view;
        }

        /// <summary>Lets posted UI work run until the UI thread has been idle a while, then prints.</summary>
        string Flush()
        {
            DateTime vl_until = DateTime.UtcNow.AddSeconds(5);
            while (DateTime.UtcNow < vl_until)
            {
                Thread.Sleep(50);
                if (ui.Queue.Count == 0 && DateTime.UtcNow.Ticks - Interlocked.Read(ref ui.LastWork) > TimeSpan.FromMilliseconds(200).Ticks) break;
            }
            ui.Send(_ => Screen(), null);
            string vl_text;
            lock (output)
            {
                vl_text = output.ToString();
                output.Clear();
            }
            echo?.Write(vl_text);
            return vl_text;
        }

        void Screen()
        {
            Activity vl_top = Current;
            if (vl_top == null)
            {
                Write("== (no activity)");
                return;
            }
            Write("== " + vl_top.GetType().Name + " \"" + vl_top.GetType().GetCustomAttribute<ActivityAttribute>()?.Label + "\"");
            Draw(vl_top.ContentView);
            if (Platform.OpenPopup != null)
            {
                Write("-- popup");
                Draw(Platform.OpenPopup.ContentView);
            }
        }

        void Draw(View inView)
        {
            if (inView == null || inView.Visibility != ViewStates.Visible) return;
            string vl_name = Platform.NameOf("Id", inView.Id);
            if (vl_name != null)
            {
                string vl_value = Describe(inView);
                Write(vl_name + " " + inView.GetType().Name + (vl_value == "" ? "" : ": " + vl_value));
                if (inView is ListView vl_list && vl_list.Adapter != null)
                    for (int i = 0; i < vl_list.Adapter.Count; i++)
                        Write(vl_name + "[" + i + "]: " + Row(vl_list.Adapter.GetView(i, null, vl_list)));
            }
            if (inView is ViewGroup vl_group && !(inView is ListView))
                foreach (View c in vl_group.Children) Draw(c);
        }

        static string Describe(View inView)
        {
            switch (inView)
            {
                case CheckBox c: return (c.Checked ? "[x]" : "[ ]") + (c.Text == "" ? "" : " " + c.Text);
                case TextView t: return t.Text.Replace("\r\n", " / ").Replace("\n", " / ");
                case ImageView i: return string.Join(" ", new[] { i.Drawable?.Name, i.ColorFilter?.ToString() }.Where(s => s != null));
                case ProgressBar p: return p.Progress + "/" + p.Max;
                case ListView l: return (l.Adapter?.Count ?? 0) + " rows";
                case Android.Gms.Ads.AdView a: return a.Loaded ? "ad" : "";
                default: return "";
            }
        }

        /// <summary>A list row: its visible views with ids, as "id: value", joined by " | ".</summary>
        static string Row(View inRow)
        {
            var vl_parts = new List<string>();
            void Walk(View v)
            {
                if (v == null || v.Visibility != ViewStates.Visible) return;
                string n = Platform.NameOf("Id", v.Id);
                if (n != null && !(v is ViewGroup))
                {
                    string d = Describe(v);
                    vl_parts.Add(n + (d == "" ? "" : ": " + d));
                }
                if (v is ViewGroup g) foreach (View c in g.Children) Walk(c);
            }
            Walk(inRow);
            return string.Join(" | ", vl_parts);
        }

        public void Dispose()
        {
            ui.Queue.CompleteAdding();
            ui.Thread.Join();
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            Host host = new Host(Console.Out);
            host.Start();
            string vl_line;
            while ((vl_line = Console.ReadLine()) != null)
            {
                if (host.Execute(vl_line) == null) break;
            }
            host.Dispose();
        }
    }
}
