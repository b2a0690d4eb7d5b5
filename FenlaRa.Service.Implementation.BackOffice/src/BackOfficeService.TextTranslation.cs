/*
 * Reads and saves the application's text translations, one row per text binding and language, each
 * holding a shipped Translation and a UserTranslation with a UserModified flag that picks which
 * one is shown. TextTranslationRows builds the rows for both get methods and pairs each with the
 * English text of the same binding, English being the language named TextTranslationEnglishName.
 * SaveTextTranslationList writes only the user side of a row. SaveLanguage seeds a new language
 * with copies of the English rows so it can then be translated.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region Text Translation
        /// <summary>
        /// Languages are matched by this exact name, so the English column and the seeding of new
        /// languages only find English when its row carries this name.
        /// </summary>
        private const string TextTranslationEnglishName = "English";

        /// <summary>
        /// Returns the rows of one language, or of every language when languageId is null, ordered
        /// by binding code, each with its effective text and the effective English text of its
        /// binding.
        /// </summary>
        private static List<ApplicationTextTranslationInformation> TextTranslationRows(FenlaRaEntities context, Guid? languageId)
        {
            var englishId = context.Languages.Where(l => l.Language1 == TextTranslationEnglishName).Select(l => (Guid?)l.Id).FirstOrDefault();
            // Include loads each row's binding with it, because the ordering and the binding
            // fields are read in memory after ToList.
            var links = context.ApplicationTextBindingLanguageXLinks.Include("ApplicationTextBinding").Where(x => languageId == null || x.LanguageId == languageId.Value).ToList();
            // Grouping before ToDictionary keeps the first English row of each binding;
            // ToDictionary alone would throw on a binding with two English rows.
            var english = context.ApplicationTextBindingLanguageXLinks.Where(x => x.LanguageId == englishId).ToList()
                .GroupBy(x => x.ApplicationTextBindingId).ToDictionary(g => g.Key, g => g.First());
            return links.OrderBy(x => x.ApplicationTextBinding.BindingCode).Select(x =>
            {
                ApplicationTextBindingLanguageXLink englishLink;
                // A binding with no English row leaves englishLink null, which gives a null
                // EnglishTranslation below.
                english.TryGetValue(x.ApplicationTextBindingId, out englishLink);
                return new ApplicationTextTranslationInformation
                {
                    Id = x.Id,
                    LanguageId = x.LanguageId,
                    ApplicationBindingId = x.ApplicationTextBindingId,
                    BindingCode = x.ApplicationTextBinding.BindingCode,
                    BindingCodeEnum = x.ApplicationTextBinding.BindingCodeEnum,
                    // A translation the user changed wins over the shipped one.
                    Text = x.UserModified ? x.UserTranslation : x.Translation,
                    EnglishTranslation = englishLink == null ? null : (englishLink.UserModified ? englishLink.UserTranslation : englishLink.Translation)
                };
            }).ToList();
        }

        public GetTextTranslationResponse GetTextTranslation(GetTextTranslationRequest request)
        {
            return Run(request, context =>
            {
                // An unknown language id fails here; a known language with no rows succeeds with
                // an empty list.
                if (!context.Languages.Any(l => l.Id == request.LanguageId))
                    return new GetTextTranslationResponse { FailureInformation = "Language not found" };
                return new GetTextTranslationResponse { Success = true, Translations = TextTranslationRows(context, request.LanguageId) };
            });
        }

        public GetTextTranslationListResponse GetTextTranslationList(GetTextTranslationListRequest request)
        {
            return Run(request, context => new GetTextTranslationListResponse
            {
                Success = true,
                LanguageList = context.Languages.OrderBy(l => l.Language1).Select(l => new LanguageInformation { Id = l.Id, Language = l.Language1 }).ToList(),
                TranslationList = TextTranslationRows(context, null)
            });
        }

        public SaveTextTranslationListResponse SaveTextTranslationList(SaveTextTranslationListRequest request)
        {
            return Run(request, context =>
            {
                foreach (var information in request.TranslationList ?? new List<ApplicationTextTranslationInformation>())
                {
                    // A row is found by its id first, then by its language and binding pair, so a
                    // sent row without a stored id still updates the existing row instead of
                    // adding a second one.
                    var link = context.ApplicationTextBindingLanguageXLinks.FirstOrDefault(x => x.Id == information.Id)
                               ?? context.ApplicationTextBindingLanguageXLinks.FirstOrDefault(x => x.LanguageId == information.LanguageId && x.ApplicationTextBindingId == information.ApplicationBindingId);
                    if (link == null)
                    {
                        // Returning here skips the SaveChanges below, so rows handled earlier in
                        // the loop are not saved by this call.
                        if (!context.ApplicationTextBindings.Any(b => b.Id == information.ApplicationBindingId) || !context.Languages.Any(l => l.Id == information.LanguageId))
                            return new SaveTextTranslationListResponse { FailureInformation = "The text " + information.BindingCode + " or its language was not found" };
                        link = new ApplicationTextBindingLanguageXLink { Id = Guid.NewGuid(), LanguageId = information.LanguageId, ApplicationTextBindingId = information.ApplicationBindingId };
                        context.ApplicationTextBindingLanguageXLinks.Add(link);
                    }
                    // The shipped translation stays; the user's text is kept beside it.
                    link.UserTranslation = information.Text;
                    // The flag is set only when the text differs from the shipped one. With
                    // Translation "Save", sending "Save" clears it so the shipped text is shown,
                    // while sending "Store" sets it. A new row has no Translation, so any non-null
                    // text sets it.
                    link.UserModified = information.Text != link.Translation;
                }
                context.SaveChanges();
                return new SaveTextTranslationListResponse { Success = true };
            });
        }

        public SaveLanguageResponse SaveLanguage(SaveLanguageRequest request)
        {
            return Run(request, context =>
            {
                var information = request.Language;
                if (information == null || string.IsNullOrWhiteSpace(information.Language))
                    return new SaveLanguageResponse { FailureInformation = "The language needs a name" };
                // The name check skips the language's own id, so keeping a language's present name
                // passes, while a second language with that name fails.
                if (context.Languages.Any(l => l.Language1 == information.Language && l.Id != information.Id))
                    return new SaveLanguageResponse { FailureInformation = "The language " + information.Language + " already exists" };
                // An empty id means a new language; a given id that is not found also creates the
                // language, under that id.
                var language = information.Id == Guid.Empty ? null : context.Languages.FirstOrDefault(l => l.Id == information.Id);
                if (language == null)
                {
                    language = new Language { Id = information.Id == Guid.Empty ? Guid.NewGuid() : information.Id };
                    context.Languages.Add(language);
                    // A new language starts with the English texts, to be translated.
                    var englishId = context.Languages.Where(l => l.Language1 == TextTranslationEnglishName).Select(l => (Guid?)l.Id).FirstOrDefault();
                    // Each copy takes the English row's effective text as its shipped Translation
                    // and has no user text, so the new language shows English until its texts are
                    // saved. The English rows are read with ToList before AddRange adds the
                    // copies.
                    context.ApplicationTextBindingLanguageXLinks.AddRange(context.ApplicationTextBindingLanguageXLinks.Where(x => x.LanguageId == englishId).ToList()
                        .Select(english => new ApplicationTextBindingLanguageXLink { Id = Guid.NewGuid(), LanguageId = language.Id, ApplicationTextBindingId = english.ApplicationTextBindingId, Translation = english.UserModified ? english.UserTranslation : english.Translation }));
                }
                language.Language1 = information.Language;
                context.SaveChanges();
                // The id, new or kept, is written back onto the request's information; the
                // response itself carries no id.
                information.Id = language.Id;
                return new SaveLanguageResponse { Success = true };
            });
        }

        public GetLanguageResponse GetLanguage(GetLanguageRequest request)
        {
            return Run(request, context =>
            {
                var language = context.Languages.FirstOrDefault(l => l.Id == request.Id);
                if (language == null) return new GetLanguageResponse { FailureInformation = "Language not found" };
                return new GetLanguageResponse { Success = true, Language = new LanguageInformation { Id = language.Id, Language = language.Language1 } };
            });
        }

        public GetLanguagesResponse GetLanguages(GetLanguagesRequest request)
        {
            return Run(request, context => new GetLanguagesResponse
            {
                Success = true,
                Languages = context.Languages.OrderBy(l => l.Language1).Select(l => new LanguageInformation { Id = l.Id, Language = l.Language1 }).ToList()
            });
        }
        #endregion
    }
}
