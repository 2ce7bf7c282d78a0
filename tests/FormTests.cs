/*
 * Drives the audit panel, the identity-column dialog and the trial registration form inside shown
 * WinForms forms, checking the state of their controls as the user would see it. The panel tests
 * build tables with and without an identity column or with unauditable columns, and check ticking,
 * enabling and column listing. The registration tests fill the form and press submit. One stops at
 * field validation; the other lets the post fail and catches the error through
 * Application.ThreadException.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SQLTableAudit.Library.Database;
using SQLTableAudit.Library.Server;
using SQLTableAudit.Library.Tables;
using Xunit;

public class FormTests
{
    private readonly TestDatabase _database = new TestDatabase(new TestServer(SqlVersion.s2012), "Sales");

    /// <summary>
    /// Adds the panel to the host and shows the host, so the panel's controls exist before the test
    /// reads them. Each panel gets its own DatabaseConnectionManager over the same service.
    /// </summary>
    private static TableAuditPanel ShownPanel(Form host, SqlTable table, ITableService service)
    {
        var panel = new TableAuditPanel(table, service, new DatabaseConnectionManager(service));
        host.Controls.Add(panel);
        host.Show();
        return panel;
    }

    [Fact]
    public void APanelTicksOnlyATableWithAnIdentityColumnAndNoUnauditableColumns()
    {
        var service = new TestTableService();
        using (var host = new Form())
        {
            var ready = ShownPanel(host, Sql.Table("dbo", "Orders"), service);
            var unauditable = ShownPanel(host, Sql.Table("dbo", "Pictures", notAuditable: 2), service);
            // An empty identityColumn gives a table with no identity column. The panel must
            // neither tick it nor let the user tick it, and shows the name link instead.
            var noIdentity = ShownPanel(host, Sql.Table("dbo", "Log", identityColumn: ""), service);

            Assert.True(ready.TableChecked);
            Assert.True(Ui.Field<CheckBox>(ready, "CheckTable").Enabled);
            Assert.False(Ui.Field<LinkLabel>(ready, "TableNameLink").Visible);
            Assert.False(unauditable.TableChecked);
            Assert.True(Ui.Field<CheckBox>(unauditable, "CheckTable").Enabled);
            Assert.False(noIdentity.TableChecked);
            Assert.False(Ui.Field<CheckBox>(noIdentity, "CheckTable").Enabled);
            Assert.True(Ui.Field<LinkLabel>(noIdentity, "TableNameLink").Visible);

            // Activating ticks a table whose only problem is unauditable columns, but never one
            // without an identity column.
            noIdentity.Activate(true);
            unauditable.Activate(true);
            Assert.False(noIdentity.TableChecked);
            Assert.True(unauditable.TableChecked);
        }
    }

    [Fact]
    public void ExpandingAPanelListsItsColumnsOnce()
    {
        var service = new TestTableService { Columns = { new Column { Name = "Id", DataType = "int" }, new Column { Name = "Photo", DataType = "image" } } };
        using (var host = new Form())
        {
            var panel = ShownPanel(host, Sql.Table("dbo", "Orders"), service);
            var columns = Ui.Field<FlowLayoutPanel>(panel, "TableColumnBackgroundPanel");

            panel.SetActive(true);
            Ui.PumpUntil(() => columns.Controls.Count == 2);
            panel.SetActive(false);
            // Collapsing and expanding the panel again must not add the two column items a second
            // time.
            panel.SetActive(true);
            Ui.PumpUntil(() => columns.Controls.Count > 2, 0.5);

            Assert.Equal(2, columns.Controls.OfType<ColumnItemControl>().Count());
            Assert.True(panel.IsActive());
        }
    }

    [Fact]
    public void APanelNeedsItsTable()
    {
        // A null table is rejected at construction with ArgumentNullException.
        Assert.Throws<ArgumentNullException>(() => new TableAuditPanel(null, new TestTableService(), new DatabaseConnectionManager(new TestTableService())));
    }

    [Fact]
    public void TheIdentityDialogProposesAFreeNameAndMarksAnInvalidOne()
    {
        // Id, Id1 and ID2 are taken, so the dialog proposes Id3. Proposing Id3 rather than Id2
        // shows that ID2 counts as taken despite its different case.
        var service = new TestTableService { Columns = { new Column { Name = "Id" }, new Column { Name = "Id1" }, new Column { Name = "ID2" } } };
        using (var form = new TableAuditForm(Sql.Table("dbo", "Log", identityColumn: ""), _database, service))
        {
            form.Show();
            var name = Ui.Field<TextBox>(form, "columnNameText");

            Assert.Equal("Id3", name.Text);
            Assert.Equal(Color.White, name.BackColor);
            // An empty name, a leading digit, a space, a hyphen and a 129-character name each turn
            // the box red. Row_Id, made of letters and an underscore, turns it back white.
            foreach (var invalid in new[] { "", "2nd", "Row Id", "Row-Id", new string('a', 129) })
            {
                name.Text = invalid;
                Assert.Equal(Color.Red, name.BackColor);
            }
            name.Text = "Row_Id";
            Assert.Equal(Color.White, name.BackColor);
        }
    }

    [Fact]
    public void TheTrialFormSendsNothingWhileAFieldIsEmpty()
    {
        using (var form = new TrialRegistrationForm())
        {
            form.Show();
            // Only the email is filled. After submit, the button is disabled and the name and
            // phone errors show but the email error does not.
            Ui.Field<TextBox>(form, "_txt_email").Text = "someone@example.org";

            Ui.Field<Button>(form, "_btn_submit").PerformClick();

            Assert.False(Ui.Field<Button>(form, "_btn_submit").Enabled);
            Assert.True(Ui.Field<Label>(form, "lblErrorName").Visible);
            Assert.False(Ui.Field<Label>(form, "lblErrorEmail").Visible);
            Assert.True(Ui.Field<Label>(form, "lblErrorPhone").Visible);
            Assert.True(Ui.Field<Panel>(form, "_pnl_feedback").Visible);
            Assert.False(Ui.Field<Panel>(form, "_pnl_result").Visible);
        }
    }

    [Fact]
    public void AFailedRegistrationPostLeavesTheTrialUnregistered()
    {
        Exception thrown = null;
        // The failed post is expected to arrive through Application.ThreadException, not from
        // PerformClick itself.
        System.Threading.ThreadExceptionEventHandler caught = (sender, e) => thrown = e.Exception;
        Application.ThreadException += caught;
        try
        {
            using (var form = new TrialRegistrationForm())
            {
                form.Show();
                // The hidden patterns read as their own ids, so those digits pass them.
                var entries = new Dictionary<string, string> { { "_txt_full_name", "Ann" }, { "_txt_email", "ann@example.org" }, { "_txt_organization", "Org" }, { "_txt_phone", "1211877243" }, { "_txt_website", "1211877226" } };
                foreach (var entry in entries)
                {
                    Ui.Field<TextBox>(form, entry.Key).Text = entry.Value;
                }

                Ui.Field<Button>(form, "_btn_submit").PerformClick();
                Ui.PumpUntil(() => thrown != null);

                Assert.IsType<UriFormatException>(thrown);
                // Even after the failure, the result panel is shown and panel1 hidden.
                Assert.True(Ui.Field<Panel>(form, "_pnl_result").Visible);
                Assert.False(Ui.Field<Panel>(form, "panel1").Visible);
                // TrialRegistered is read from the program's settings by reflection and must still
                // be false after the failed post.
                var settings = typeof(TrialRegistrationForm).Assembly.GetType("SQLTableAudit.Properties.Settings");
                var current = settings.GetProperty("Default").GetValue(null);
                Assert.False((bool)settings.GetProperty("TrialRegistered").GetValue(current));
            }
        }
        finally
        {
            // Application.ThreadException is static, so the handler is removed even when an
            // assertion fails, keeping it out of later tests.
            Application.ThreadException -= caught;
        }
    }
}
