/*
 * Lets a signed-in customer open the contact form and submit a message, which is stored with the
 * sender's customer Id; anonymous visitors are sent to the login page.
 */
using HomeShop.Models;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace HomeShop.Controllers
{
    public class ContactController : Controller
    {

        public ActionResult contact()
        {
            if (Session["username"] == null)
                return Redirect("~/homeShop/login_pg");

            return View();
        }

        public ActionResult sendmsg(Contact c)
        {
            if (Session["username"] == null)
                return Redirect("~/homeShop/login_pg");

            KREntities db = new KREntities();
            string uname = Session["username"] as string;
            // First throws when the username has no linked Customer, for example when the login
            // belongs to an admin or company account.
            Customer cust = db.Logins.Where(x => x.username == uname).SelectMany(x => x.Customers).First();
            c.c_id = cust.Id;
            db.Contacts.Add(c);
            db.SaveChanges();

            return RedirectToAction("contact");
        }
    }
}
