/*
 * Opens rules-engine screens inline: event and rule lists and editors, and per-category rule lists
 * and editors keyed by RuleCategory.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Models;
using FenlaRa.Client.BackOffice.Wpf.Models.RulesEngine;
using FenlaRa.Service.Contracts.BackOffice;
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Controllers {
	public class RulesEngineController : Controller {

		#region Rules

		public ActionResult EventsList() {
			return View(new EventsListViewModel(),false);
		}

		public ActionResult RulesList() {
			return View(new RulesListViewModel(),false);
		}

		public ActionResult EditEvent(RuleEventType eventType) {
			return View(new EditEventViewModel(eventType), false);
		}

		public ActionResult EditRule(Guid ruleId) {
			return View(new EditRuleViewModel(ruleId), false);
		}

		/// <summary>
		/// The disclosure, payment and ticket-item lists share the RuleByCategory view and one view
		/// model type. They differ only in the RuleCategory passed: Disclaimer, Payment or
		/// TicketItem.
		/// </summary>
		public ActionResult DisclosureRuleList() {
			return View("RuleByCategory", new RuleByCategoryListViewModel(RuleCategory.Disclaimer), checkForChanges: false);
		}
		
		public ActionResult PaymentRuleList()
        {
            return View("RuleByCategory", new RuleByCategoryListViewModel(RuleCategory.Payment), checkForChanges: false);
        }

        public ActionResult TicketItemRuleList()
        {
            return View("RuleByCategory", new RuleByCategoryListViewModel(RuleCategory.TicketItem), checkForChanges: false);
        }

		public ActionResult EditRuleByCategory(Guid ruleId, RuleCategory ruleCategory) {
			return View(new EditRuleByCategoryViewModel(ruleId, ruleCategory), false);
		}

		/// <summary>
		/// The body matches EditRuleByCategory, building the same view model from the same rule id
		/// and category; only the action name differs.
		/// </summary>
		public ActionResult EditRuleByCategoryMaxPay(Guid ruleId, RuleCategory ruleCategory)
		{
			return View(new EditRuleByCategoryViewModel(ruleId, ruleCategory), false);
		}

		#endregion

	}
}
