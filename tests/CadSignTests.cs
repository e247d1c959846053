/*
 * Tests CadSign through a separate host program that plays the CAD application. The host prints a
 * "> step" line before each step, and the signing component's calls appear after it. HostRun is an
 * xUnit class fixture, so the host runs once and every event test reads the block that follows its
 * own step. Only the menu test loads the add-in inside the test process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using CadSign;
using Xunit;

namespace Program.Tests
{
    /// <summary>The host example's run: it plays AutoCAD for CadSign.dll, the signing stand-in prints each call.</summary>
    public sealed class HostRun
    {
        public readonly List<string> Lines;

        public HostRun()
        {
            string dir = Path.GetDirectoryName(typeof(HostRun).Assembly.Location);
            // The host runs under mono with three drawing names, the last one using the .SV$
            // extension.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(dir, "CadSignHost.exe") + "\" one.dwg two.dwg auto.SV$")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (Process host = Process.Start(start))
            {
                // Standard output is read to the end before WaitForExit, so a full pipe cannot
                // stall the host. Lines are split on \n and any trailing \r is trimmed.
                Lines = host.StandardOutput.ReadToEnd().Split('\n').Select(l => l.TrimEnd('\r')).ToList();
                host.WaitForExit();
                Assert.Equal(0, host.ExitCode);
            }
        }

        /// <summary>What the signing component was told between one step of the host and the next.</summary>
        public string[] After(string step)
        {
            int at = Lines.IndexOf("> " + step);
            Assert.True(at >= 0, step);
            // A block ends at the next step line or at a line starting with "menu", so menu output
            // never joins a step's calls.
            return Lines.Skip(at + 1).TakeWhile(l => !l.StartsWith("> ") && !l.StartsWith("menu")).ToArray();
        }
    }

    public class CadSignTests : IClassFixture<HostRun>
    {
        private readonly HostRun run;

        public CadSignTests(HostRun run)
        {
            this.run = run;
        }

        [Fact]
        public void Initialize_builds_the_menu_and_toolbar_once_however_often_it_is_loaded()
        {
            // Initialize runs twice, yet the menu, its single item, its menu bar entry and the
            // toolbar button each exist exactly once.
            new CadSignLogon().Initialize();
            new CadSignLogon().Initialize();
            AcadApplication acadApp = (AcadApplication)Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication;
            AcadMenuGroup group = acadApp.MenuGroups.Item("acad");
            AcadPopupMenu menu = group.Menus.Cast<AcadPopupMenu>().Single(m => m.Name == "PYC工具(&P)");
            AcadPopupMenuItem item = menu.Cast<AcadPopupMenuItem>().Single();
            Assert.Equal("DWG交互式电子签名工具(&D)", item.Label);
            // Two Ctrl+C characters followed by "_cadsign " with a trailing space. The toolbar
            // button reuses the same macro.
            Assert.Equal("\u0003\u0003_cadsign ", item.Macro);
            List<AcadPopupMenu> bar = acadApp.MenuBar.Cast<AcadPopupMenu>().ToList();
            // The menu must sit second from the end of the menu bar.
            Assert.Equal(bar.Count - 2, bar.IndexOf(menu));
            Assert.Equal(1, bar.Count(m => m == menu));
            AcadToolbar toolbar = group.Toolbars.Cast<AcadToolbar>().Single(t => t.Name == "PYC工具");
            Assert.Equal(AcToolbarDockStatus.acToolbarDockTop, toolbar.DockStatus);
            Assert.True(toolbar.Visible);
            AcadToolbarItem button = toolbar.Cast<AcadToolbarItem>().Single();
            Assert.Equal("DWG交互式电子签名工具", button.Name);
            Assert.Equal(item.Macro, button.Macro);
            Assert.EndsWith("SignLogo.ico", button.SmallIconName);
        }

        [Fact]
        public void An_activated_drawing_loads_its_signs_and_quitting_is_reported_once()
        {
            Assert.Equal(new[] { "LoadAllSign one.dwg" }, run.After("activate one.dwg"));
            Assert.Equal(new[] { "BeginQuit" }, run.After("quit"));
        }

        [Fact]
        public void An_opened_drawing_reports_EndOpen_then_loads_the_active_drawings_signs()
        {
            // Opening two.dwg reports EndOpen for it, then LoadAllSign for one.dwg, the drawing
            // active before, and then for two.dwg.
            Assert.Equal(new[] { "EndOpen two.dwg", "LoadAllSign one.dwg", "LoadAllSign two.dwg" }, run.After("open two.dwg"));
        }

        [Fact]
        public void Saves_plots_and_commands_reach_the_signing_component_once_each_but_autosaves_do_not()
        {
            // one.dwg has been activated three times by then: its events are hooked once
            Assert.Equal(new[] { "LoadAllSign one.dwg", "BeginSave one.dwg", "EndSave one.dwg" }, run.After("activate and save one.dwg"));
            // auto.SV$ still has its signs loaded, but its save is not reported. The autosave of a
            // lower-case .sv$ file yields no call at all.
            Assert.Equal(new[] { "LoadAllSign auto.SV$" }, run.After("activate and save auto.SV$"));
            Assert.Empty(run.After("autosave auto_1_1_0001.sv$"));
            // Plots and commands in that same drawing still reach the component.
            Assert.Equal(new[] { "BeginPlot auto.SV$" }, run.After("plot auto.SV$"));
            Assert.Equal(new[] { "BeginCommand auto.SV$ LINE", "EndCommand auto.SV$ LINE" }, run.After("command LINE in auto.SV$"));
        }
    }
}
