/*
 * FluentValidation rules for EmailData: Email must be neither null nor empty, and the custom
 * prompt is attached to the NotEmpty check.
 */
using FluentValidation;

namespace Velvivex.Core.Validators
{
    internal class EmailValidator : AbstractValidator<EmailData>
    {
        public EmailValidator()
        {
            RuleFor(s => s.Email)
                .NotNull()
                .NotEmpty()
                .WithMessage("Please enter Email/Employee Code");
        }
    }

    public class EmailData
    {
        public string Email { get; set; }
    }
}
