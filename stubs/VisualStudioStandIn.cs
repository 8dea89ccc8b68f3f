// A plain stand-in for Visual Studio's automation objects (DTE2, Debugger, Processes, Process),
// which cannot run on this machine. It lists this machine's running processes
// (System.Diagnostics.Process) and only reports an attach; it debugs nothing.
// It is compiled into the example only.
using System;
using System.Collections;
using System.Collections.Generic;

namespace VisualStudioStandIn
{
    /// <summary>The root automation object that the host hands to the add-in.</summary>
    public class StandInDte : EnvDTE80.DTE2
    {
        public string Name
        {
            get { return "Visual Studio stand-in"; }
        }

        public EnvDTE.Debugger Debugger
        {
            get { return new StandInDebugger(); }
        }
    }

    /// <summary>The debugger, over this machine's running processes.</summary>
    public class StandInDebugger : EnvDTE.Debugger
    {
        public EnvDTE.Processes LocalProcesses
        {
            get { return new StandInProcesses(); }
        }
    }

    /// <summary>The running processes, indexed from 1 as the automation collections are.</summary>
    public class StandInProcesses : EnvDTE.Processes
    {
        private readonly List<EnvDTE.Process> m_Processes = new List<EnvDTE.Process>();

        public StandInProcesses()
        {
            foreach (System.Diagnostics.Process process in System.Diagnostics.Process.GetProcesses())
            {
                m_Processes.Add(new StandInProcess(process));
            }
        }

        public EnvDTE.Process Item(object index)
        {
            return m_Processes[Convert.ToInt32(index) - 1];
        }

        public IEnumerator GetEnumerator()
        {
            return m_Processes.GetEnumerator();
        }
    }

    /// <summary>A running process; Attach writes which process it attached to.</summary>
    public class StandInProcess : EnvDTE.Process
    {
        private readonly System.Diagnostics.Process m_Process;

        public StandInProcess(System.Diagnostics.Process process)
        {
            m_Process = process;
        }

        public string Name
        {
            get { return m_Process.ProcessName; }
        }

        public void Attach()
        {
            Console.WriteLine("Debugger attached to process " + m_Process.Id + " (" + m_Process.ProcessName + ")");
        }
    }
}
