/*
 * Checks the login gate. Pages and the site root send anonymous visitors to Account/Login.aspx,
 * and the Administrator lands on dashboard2.aspx with the name shown, also when later opening the
 * root. Refused logins show their message, and afterwards the dashboard shows no logged-in user.
 */
using Xunit;

namespace SiteTests
{
    public class LoginTests
    {
        [Theory]
        [InlineData("freshwaste_plantmaster.aspx")]
        [InlineData("")]
        [InlineData("dashboard2.aspx")]
        public void PageOpenedWithoutLoginLandsOnLogin(string page)
        {
            var site = new Site();
            site.Get(page);
            Assert.EndsWith("/Account/Login.aspx", site.Url.AbsolutePath);
        }

        [Fact]
        public void AdministratorLandsOnDashboardWithName()
        {
            var site = Site.Login("admin", "admin@123");
            Assert.EndsWith("/dashboard2.aspx", site.Url.AbsolutePath);
            Assert.Contains("<span id=\"lblUser\">Administrator</span>", site.Html);
            site.Get("");
            Assert.EndsWith("/dashboard2.aspx", site.Url.AbsolutePath);
        }

        [Theory]
        [InlineData("admin", "wrong", "Invalid user id or password")]
        [InlineData("", "admin@123", "Enter the user id and the password")]
        public void RefusedLoginShowsMessageAndStaysLoggedOut(string user, string password, string message)
        {
            var site = Site.Login(user, password);
            Assert.Contains(message, site.Html);
            site.Get("dashboard2.aspx");
            // No lblUser span means that no user was put into the session.
            Assert.DoesNotContain("<span id=\"lblUser\">", site.Html);
        }
    }
}
