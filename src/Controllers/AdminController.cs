/*
 * Serves the admin area: a session-gated home page, profile and settings views, actions that
 * change the signed-in admin's name, username, password, email and phone, and actions that add,
 * update and delete catalogue items. Each action finds the current admin by the "username" session
 * value that homeShopController writes at login. Name changes go through the injected repository,
 * while the other changes query and save through the controller's own KREntities context. Item
 * actions first ask db.hasRole whether that username has role 1, and otherwise redirect to the
 * shop home page.
 */
using HomeShop.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace HomeShop.Controllers
{
    public class AdminController : Controller
    {
        /// <summary>
        /// Supplied by constructor injection; NinjectWebCommon binds IAdminRepository to
        /// AdminRepository.
        /// </summary>
        IAdminRepository adminRepo;

        /// <summary>
        /// Holds the session username only within the current action, and each action reassigns it
        /// before use.
        /// </summary>
        string uname;

        KREntities db = new KREntities();

        public AdminController(IAdminRepository repo)
        {
            adminRepo = repo;            
        }

        /// <summary>
        /// Any signed-in user gets this view whatever their role, while anonymous visitors go back
        /// to the shop home.
        /// </summary>
        public ActionResult Home()
        {
            if (Session["username"] != null)
            {
                return View();
            }
            else
            {
                return Redirect("/homeShop/Home");
            }
        }

        /// <summary>
        /// Changes no state here; homeShop/Home is the action that clears the session username and
        /// the cart.
        /// </summary>
        public ActionResult logout()
        {
            return Redirect("/homeShop/Home");
        }

        public ActionResult profile()
        {
            uname = Session["username"] as string;
            Admin admin = adminRepo.getadmin(uname);
            return View(admin);
        }

        public ActionResult settings()
        {
            uname = Session["username"] as string;
            Admin admin = adminRepo.getadmin(uname);
            // The Login record is attached to the Admin so that the settings view receives the
            // login fields along with the admin's own fields.
            admin.Login = adminRepo.getLogin(uname);

            return View(admin);
        }

        public ActionResult updateName(Admin ad)
        {
            // A missing or empty name is skipped without saving, and the user simply lands back on
            // settings.
            if (ad.name == null || ad.name == "")
                return RedirectToAction("settings");

            uname = Session["username"] as string;
            adminRepo.updateAdmin(uname, ad);
            return RedirectToAction("settings");
        }

        public ActionResult updateU_name(Login a)
        {
            if (a.username == null || a.username == "")
                return RedirectToAction("settings");

            uname = Session["username"] as string;
            // First throws InvalidOperationException when no Login has the session username.
            Login l = db.Logins.First(x => x.username == uname);
            l.username = a.username;
            db.SaveChanges();
            // The session takes the new username so that later lookups by Session["username"] find
            // the renamed record.
            Session["username"] = a.username;

            return RedirectToAction("settings");
        }

        /// <summary>
        /// Only this update action demands an anti-forgery token, so its form must post one or the
        /// request is rejected.
        /// </summary>
        [ValidateAntiForgeryToken]
        public ActionResult updatePass(Login a)
        {
            if (a.password == null || a.password == "")
                return RedirectToAction("settings");

            uname = Session["username"] as string;
            Login l = db.Logins.First(x => x.username == uname);
            l.password = a.password;
            db.SaveChanges();
            return RedirectToAction("settings");
        }

        public ActionResult updateEmail(Admin a)
        {
            if (a.email == null || a.email == "")
                return RedirectToAction("settings");

            uname = Session["username"] as string;
            // The admin is reached through its Login: logins are filtered by username, their
            // Admins collections are flattened, and the first admin is taken.
            Admin ad = db.Logins.Where(x => x.username == uname).SelectMany(x => x.Admins).First();
            ad.email = a.email;
            db.SaveChanges();
            return RedirectToAction("settings");
        }

        public ActionResult updatePhn(Admin a)
        {
            // A phone value of 0 counts as not supplied.
            if (a.phone == 0)
                return RedirectToAction("settings");

            uname = Session["username"] as string;
            Admin ad = db.Logins.Where(x => x.username == uname).SelectMany(x => x.Admins).First();
            ad.phone = a.phone;
            db.SaveChanges();

            return RedirectToAction("settings");
        }

        public ActionResult add()
        {
            return View();
           
        }

        public ActionResult update()
        {
            return View();
        }

        public ActionResult delete()
        {
            return View();
        }

        public ActionResult updateItem(Item i)
        {
            // Role 1 is the same number that confirm_Login sends to the admin home page.
            if (!db.hasRole(Session["username"] as string, 1))
                return Redirect("/homeShop/Home");

            // Rows are matched by Id, so an unknown Id yields an empty list and nothing changes.
            // Each match has every field, Image included, overwritten from the posted item.
            List<Item> items = db.Items.Where(x => x.Id == i.Id).ToList();
            if (items.Count > 0)
            {
                foreach (Item c in items)
                {
                    c.Image = i.Image;
                    c.Name = i.Name;
                    c.quantity = i.quantity;
                    c.price = i.price;
                    c.category = i.category;
                    db.SaveChanges();
                }
            }
            return RedirectToAction("update");
        }

        public ActionResult addItem(Item i)
        {
            if (!db.hasRole(Session["username"] as string, 1))
                return Redirect("/homeShop/Home");

            // The posted Item is inserted with the field values that model binding gave it.
            db.Items.Add(i);
            db.SaveChanges();
            return RedirectToAction("add");
        }

        public ActionResult deleteItem(Item i)
        {
            if (!db.hasRole(Session["username"] as string, 1))
                return Redirect("/homeShop/Home");

            // As in updateItem, an Id with no match just redirects without deleting anything.
            List<Item> items = db.Items.Where(x => x.Id == i.Id).ToList();
            if (items.Count > 0)
            {
                foreach (Item c in items)
                {
                    db.Items.Remove(c);
                    db.SaveChanges();
                }
            }
            return RedirectToAction("delete");
        }
    }
}
