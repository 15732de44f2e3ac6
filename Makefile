# make test: builds the program, the stand-in (stubs/) and the tests, and runs every test under Xvfb.
# make run:  starts the program on the stand-in; under xvfb-run where there is no display.
NUGET_PACKAGES ?= $(HOME)/.nuget/packages
NUNIT = mono $(NUGET_PACKAGES)/nunit.consolerunner/3.16.3/tools/nunit3-console.exe
TEST_HOME = /tmp/genericHid-test-home
HIDSTUB_INPUT ?= /tmp/hidstub-input
HIDSTUB_LOG ?= /tmp/hidstub.log
X = $(if $(DISPLAY),,xvfb-run -a -s "-screen 0 1024x768x24")

.PHONY: build test run

build:
	dotnet build tests/GenericHid.Tests.csproj

test: build
	rm -rf $(TEST_HOME) && mkdir -p $(TEST_HOME)
	HOME=$(TEST_HOME) xvfb-run -a $(NUNIT) tests/bin/Debug/net48/GenericHid.Tests.dll --noresult

run:
	dotnet build src/GenericHid.csproj
	touch $(HIDSTUB_INPUT)
	HIDSTUB_INPUT=$(HIDSTUB_INPUT) HIDSTUB_LOG=$(HIDSTUB_LOG) $(X) mono src/bin/Debug/net48/GenericHid.exe
