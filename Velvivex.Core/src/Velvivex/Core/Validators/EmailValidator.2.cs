/*
 * Rejects an EmailData whose Email is null or empty; the custom prompt is attached to the NotEmpty
 * check.
 */
using FluentValidation;

namespace velvivex.core.Validators
{
    public class EmailData
    {
        public string Email { get; set; }
    }

    class EmailValidator : AbstractValidator<EmailData>
    {
        public EmailValidator()
        {
            RuleFor(s => s.Email).NotNull().NotEmpty().WithMessage("Please enter Email/Employee Code");
        }
    }
}
